/*
 * Base component for every weapon. ChangeWeapon makes this weapon the player's active one: it sets
 * the animator state and UI, and either drops a gravity-gun object or clears firing animations.
 * Fire, reload and ammo hooks are empty or return false here, and subclasses override them.
 * ObjectDamage sends Health damage by RPC to all clients, or applies it directly in single player.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WeaponSpecification
{
	public float Damage;
	public int boletsMax;
	public int boletsСurent;
	public AudioClip shotSound;
}

[System.Serializable]
public class WeaponMelleSpecifitaion
{
	public float Damage;
	public float Radious;
}

public class WeaponFunctions : MonoBehaviour

{
	public enum WeaponState

	{
		GravyGun,
		Automate,
		Pistol,
		Sniper,
		Bazooka,
		Melle,
		BuildGun,
		OmniGun
	}

	public WeaponImage weaponImage;
	public Text BulletsUiText;
	public int NumberAnimation;

	public float animationSpeed;

	public Transform m_camera;

	public Animator anim;

	public WeaponState WeaponStatus;

	private void Start()
	{
		m_camera = PlayerMain.Instance.m_MainCamera;
	}

	virtual public void ChangeWeapon(PlayerMain player, int CurrentWeapon)
	{
		// The numeric cast needs the two WeaponState enums to list their members in the same
		// order.
		player.s_WeaponState = (PlayerMain.WeaponState)WeaponStatus;

		// Weapons other than the gravity and build guns make the player drop any held object.
		// Those two guns instead clear the fire and reload animation flags.
		if (WeaponStatus != WeaponState.GravyGun && WeaponStatus != WeaponState.BuildGun)
		{
			player.s_PlayerGravyGun.DropObject(false);
		}
		else
		{
			player.anim.SetBool("Fire", false);
			player.anim.SetBool("Reload_b", false);
		}

		player.m_CurrentWeapon = CurrentWeapon;

		// Routes the player's shooter to this weapon, so later fire calls reach this subclass.
		player.s_PlayerShooter.WeaponPlayerFunction = this;
		gameObject.SetActive(true);
		if (weaponImage.WeaponImageUi != null)
		{
			weaponImage.WeaponImageUi.enabled = true;
		}

		player.anim.SetInteger("WeaponState", NumberAnimation);

		player.anim.SetFloat("SpeedFire", animationSpeed);
	}

	virtual public void ReloadingWeapon()
	{

	}


	virtual public void ReloadWhenChangeWeapon()
	{

	}


	/// <summary>
	/// Despite the name, this hides the weapon and its UI image.
	/// </summary>
	public void SetActiveWeapon()
	{
		gameObject.SetActive(false);
		if (weaponImage.WeaponImageUi != null)
		{
			weaponImage.WeaponImageUi.enabled = false;
		}

	}

	virtual public void Fire(bool isMine)
	{

	}

	virtual public void FireShotGun(bool isMine)
	{

	}

	virtual public void MelleAttack(bool isMine)
	{

	}

	virtual public void IsShooting(bool shooting)
	{

	}

	virtual public void FireBazooka(Vector3 forward, Vector3 position)
	{

	}

	virtual public bool CurrentBullter()
	{
		return false;
	}

	public void ObjectDamage(RaycastHit hit, float damage)
	{
		Health Health = hit.transform.GetComponent<Health>();

		// Damage is only sent while the target's health is above zero. In multiplayer every client
		// runs TakeDamage with the same amount and hit point.
		if (Health.currentHP > 0f)

		{
			if (!GameManager.Instance.single)
			{
				Health.photonView.RPC("TakeDamage", PhotonTargets.All, damage, hit.point);
			}
			else

			{
				Health.TakeDamage(damage, hit.point);
			}
		}
	}

	virtual public void RefreshBolets()
	{

	}

	virtual public bool CheackBolets()
	{
		return false;
	}
}
