using UnityEngine;

public class PlayerShooting : MonoBehaviour
{
    [HideInInspector]
    public int m_CurrentWP;
    public WeaponSpecification[] m_Weapon;

    /// <summary>
    /// Stops the fire animation and asks for a reload when the weapon now in hand is empty.
    /// </summary>
    public void ReloadWhenChangeWeapon()
    {
        Animator anim = GetComponent<Animator>();
        anim.SetBool("Fire", false);
        anim.SetBool("Reload", m_Weapon[m_CurrentWP].boletsСurent <= 0);
    }
}
