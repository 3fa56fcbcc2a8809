/*
 * Spawns monsters in timed waves and picks each mob type by a weighted roll. SpawnMonster waits
 * StartTime, then spawns SpawnOneWave mobs per wave at random spawn points. Each spawn follows a
 * TimeWave pause and happens only while fewer than MaxMonster spawned monsters are alive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MobClass
{
    public string mobName;
    public int mobCount;
    public float damage;
    public float maxhp;
}

public class SpawnMobManager : Photon.MonoBehaviour
{

    public MobClass[] m_mobClass;
    public int WavesMax;
    public int SpawnOneWave;
    public int MaxMonster;
    public float TimeWave;
    public float TimeNextWave;
    public float StartTime;

    public Transform[] SpawnPosition;
    public int monserCount;

    private int j;
    private int i;
    List<GameObject> Monsters = new List<GameObject>();
    public int WaveCurrent;

    void Start()
    {

        
    }

    void Update()
    {
       
    }
    IEnumerator SpawnMonster()
    {
        yield return new WaitForSeconds(StartTime);
        while (WaveCurrent < WavesMax)
        {
            while (i < SpawnOneWave)
            {
                // Destroyed monsters stay in the list as null, so only live ones are counted. The
                // count is reset after each pass.
                foreach (var mons in Monsters)
                {
                    if (mons != null)
                    {
                        monserCount++;
                    }
                }
                // At the cap nothing spawns and the count is checked again next frame, so i only
                // advances on a real spawn.
                if (monserCount < MaxMonster) {
                    int number = MobRandom();
                    yield return new WaitForSeconds(TimeWave);
                    // In an online room the prefab is network-instantiated by name. Otherwise the
                    // prefab is loaded from Resources and created locally.
                    if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                    {
                        int SpawnRandom = UnityEngine.Random.Range(0, SpawnPosition.Length);
                        GameObject G = PhotonNetwork.Instantiate(m_mobClass[number-1].mobName, SpawnPosition[SpawnRandom].position, Quaternion.identity, 0);
                        Monsters.Add(G);
                    }
                    else
                    {
                        int SpawnRandom = UnityEngine.Random.Range(0, SpawnPosition.Length);
                        GameObject G = Instantiate(Resources.Load<GameObject>(m_mobClass[number - 1].mobName), SpawnPosition[SpawnRandom].position, Quaternion.identity);
                        Monsters.Add(G);
                    }
                    
                    i++;
                }
                monserCount = 0;
                yield return null;
            }
            WaveCurrent++;
            i = 0;
            yield return new WaitForSeconds(TimeNextWave);
        }
    }
    public int MobRandom()
    {
        // Range(1, 100) yields 1–99. Rolls 1–5 give 5, 6–60 give 1, 61–74 give 2, 75–90 give 3
        // (the later check wins at 75), and 91–99 give 4. The result is a 1-based index, so
        // m_mobClass needs five entries.
        int roll = UnityEngine.Random.Range(1, 100);

        int j = 1;
        if (roll > 5  && roll <=  60){ j = 1;}; 
        if (roll > 60 && roll <= 75) { j = 2; }
        if (roll >= 75 && roll <= 90) { j = 3; }
        if (roll > 90) { j = 4; }

        if (roll <= 5)
        {
            j = 5;
        }

        return j;
    }

}
