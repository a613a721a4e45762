using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The muzzle flash particle objects and recoil animation of a weapon prefab.
/// </summary>
public class WeaponMuzzleFlash : MonoBehaviour
{
    public List<GameObject> muzzleFlash;
    public Animation recoilAnimation;
}
