static class GameScene
{
    public static void Register() { }
}
