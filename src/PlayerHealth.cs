using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The health that the older player code and the mob code reach: MobHP's hit points, plus the
/// blood overlay and the RPC that rifles and rockets send to a mob with the shooter's view ID.
/// </summary>
public class PlayerHealth : MobHP
{
    public Image m_ImageBloodEffect;

    [PunRPC]
    public void TakeDamageMob(float amount, int shooterViewID)
    {
        TakeDamage(amount);
    }
}
