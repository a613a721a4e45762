using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the bar's Image with the linked health as a fraction.
/// </summary>
public class HPBarHandler : MonoBehaviour
{
    public HealthBehaviour healthBehaviour;

    void Update()
    {
        if (healthBehaviour != null)
        {
            GetComponent<Image>().fillAmount = healthBehaviour.percentageHP();
        }
    }
}
