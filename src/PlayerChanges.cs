/*
 * Arranges the selectable character models in a circle around this object and tracks which one is
 * current, firing an animator turn trigger for each single step.
 */
using UnityEngine;

public class PlayerChanges : MonoBehaviour
{
    public GameObject[] m_Players;
    public Animator m_anim;
    
    
    public int curent_Player;
    void Awake()
    {
        Vector3 targetPosition = transform.position;
        float angle = Mathf.PI * 2;
        float PlayerRotation = 0;
        for (int i = 0; i < m_Players.Length; i++)
        {
            // Player i sits at angle 2πi/n on a circle of radius 4.5. With 4 players, i=1 lands
            // 4.5 along +x, and its 90° yaw faces away from the centre.
            float z = transform.position.z + Mathf.Cos((angle / m_Players.Length) * i) * 4.5f;
            float x = transform.position.x + Mathf.Sin((angle / m_Players.Length) * i) * 4.5f;
            targetPosition.x = x;
            targetPosition.z = z;
            m_Players[i].transform.position = new Vector3(targetPosition.x, 0.3f, targetPosition.z);
            m_Players[i].transform.rotation = Quaternion.Euler(0f, PlayerRotation, 0f);
            m_Players[i].transform.SetParent(gameObject.transform);
            m_Players[i].SetActive(true);
            // Float division, so each facing matches its place on the circle for any count.
            PlayerRotation += 360f / m_Players.Length;
        }
    }

    public void ChangePlayer(int a)
    {
        if (a == 1)
        {
            m_anim.SetTrigger("Rotate90");
        }
        else if (a == -1)
        {
            m_anim.SetTrigger("Rotate-90");
        }
        // The index wraps, so with 4 players 3 + 1 gives 0 and 0 - 1 gives 3. Steps other than ±1
        // fire no trigger.
        curent_Player += a;
        if (curent_Player > m_Players.Length - 1)
        {
            curent_Player = 0;
        }
        else if (curent_Player < 0)
        {
            curent_Player = m_Players.Length - 1;
        }
    }
    public void ReturnTransform()
    {
    }
    public void RoundObject()
    {
        float y1 = m_anim.gameObject.transform.eulerAngles.y;
        // Snaps yaw to the nearest 5°, so 92.6 becomes 95, and zeroes the x and z rotation.
        m_anim.gameObject.transform.rotation = Quaternion.Euler(0, Mathf.Round(y1 / 5) * 5, 0);
    }
}
