/*
 * Magazine-based weapon base that holds ammo, sound, muzzle effect and range. It refills ammo and
 * keeps the animator's reload flag in step with the remaining rounds.
 */
using UnityEngine;

public class WeaponShootOption : WeaponFunctions
{
	public WeaponSpecification WeaponSpecific;
	public AudioSource audios;

	public ParticleSystem FireEffect;

	public float WeaponRadious;

	public override void ReloadingWeapon()
	{
		WeaponSpecific.boletsСurent = WeaponSpecific.boletsMax;

		anim.SetBool("Reload_b", false);
	}


	public override void ReloadWhenChangeWeapon()
	{
		anim.SetBool("Fire", false);
		// Switching back to a weapon with an empty magazine sets the reload animation again.
		if (WeaponSpecific.boletsСurent <= 0)
		{
			anim.SetBool("Reload_b", true);
		}
		else if (WeaponSpecific.boletsСurent > 0)
		{
			anim.SetBool("Reload_b", false);
		}
	}

	public override bool CheackBolets()
	{
		// True whenever the magazine is not full, so reloading is worthwhile.
		if (WeaponSpecific.boletsСurent < WeaponSpecific.boletsMax)

		{
			return true;
		}

		return false;
	}

	public override void RefreshBolets()

	{
		WeaponSpecific.boletsСurent = WeaponSpecific.boletsMax;
	}
}
