/*
 * A component with no behavior that only holds one GameObject reference.
 */
using UnityEngine;

public class NotificationIcon : MonoBehaviour
{
    public GameObject notificationIcon;
}
