// Stand-in for the FPS player kit that the match drives, not the kit: its two components, with the members
// Gamemanagers sets and nothing else.
using UnityEngine;

/// <summary>
/// The player's weapons; firstWeapon is the number of the weapon drawn at the start.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
    public int firstWeapon;
}

/// <summary>
/// One weapon; haveWeapon says that the player carries it.
/// </summary>
public class WeaponBehavior : MonoBehaviour
{
    public bool haveWeapon;
}
