using UnityEngine;

/// <summary>
/// Fires the local player's weapon in hand while "Fire1" or the left mouse button is held, at the
/// weapon's animationSpeed shots per second, and refills it reloadTime seconds after it asks for a
/// reload (animator "Reload_b"): the part that the fire and reload clips' events play in the game.
/// </summary>
public class PlayerShooter : Photon.MonoBehaviour
{
    [HideInInspector]
    public Animator anim;
    [HideInInspector]
    public WeaponFunctions WeaponPlayerFunction;
    public float reloadTime = 1.5f;
    public GameObject m_HitImpact;

    private float nextShotTime;
    private float reloadDoneTime = -1f;

    public void UpdatePlayerShooter()
    {
        PlayerMain player = PlayerMain.Instance;
        bool fire = (Input.GetButton("Fire1") || Input.GetMouseButton(0)) && !player.m_InCar && !player.s_PlayerHealth.isDead;
        anim.SetBool("Fire", fire);
        WeaponPlayerFunction.IsShooting(fire);

        if (anim.GetBool("Reload_b"))
        {
            if (reloadDoneTime < 0f)
            {
                reloadDoneTime = Time.time + reloadTime;
            }
            else if (Time.time >= reloadDoneTime)
            {
                reloadDoneTime = -1f;
                WeaponPlayerFunction.ReloadingWeapon();
            }
        }
        else if (fire && Time.time >= nextShotTime && WeaponPlayerFunction.animationSpeed > 0f)
        {
            nextShotTime = Time.time + 1f / WeaponPlayerFunction.animationSpeed;
            WeaponPlayerFunction.Fire(photonView.isMine);
        }

        WeaponShootOption shootOption = WeaponPlayerFunction as WeaponShootOption;
        if (shootOption != null && shootOption.BulletsUiText != null)
        {
            shootOption.BulletsUiText.text = shootOption.WeaponSpecific.boletsСurent.ToString();
        }
    }

    public void ReloadWhenChangeWeapon()
    {
        reloadDoneTime = -1f;
        WeaponPlayerFunction.ReloadWhenChangeWeapon();
    }

    public void HitImpact(RaycastHit hit)
    {
        if (m_HitImpact != null)
        {
            Destroy(Instantiate(m_HitImpact, hit.point, Quaternion.LookRotation(hit.normal)), 5f);
        }
    }
}
