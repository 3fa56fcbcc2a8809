using System.Linq;
using UnityEngine;

namespace Example
{
    // The world objects that a map scene holds from the start (the survival mob spawner; vehicles, chairs and doors come from the spawn menu).
    public static class WorldObjects
    {
        public static void Build()
        {
            // Survival (game mode 3): GameManager switches the spawner on; the master spawns waves at these points.
            SpawnMobManager mobs = Make.Add<SpawnMobManager>("SpawnMobManager");
            mobs.enabled = false;
            mobs.m_mobClass = new[] { "Zombie", "Skeleton", "Zombie", "Skeleton", "MiniBoss" }
                .Select(n => new MobClass { mobName = n }).ToArray();
            mobs.WavesMax = 3;
            mobs.SpawnOneWave = 3;
            mobs.MaxMonster = 6;
            mobs.StartTime = 0.5f;
            mobs.TimeWave = 1f;
            mobs.TimeNextWave = 10f;
            mobs.SpawnPosition = new[] { new Vector3(0f, 0f, -24f), new Vector3(20f, 0f, -24f) }
                .Select((p, i) => { Transform t = Make.Go("MobSpawn" + i, mobs.transform).transform; t.position = p; return t; }).ToArray();
            Object.FindObjectOfType<GameManager>().s_SpawnMobManager = mobs;
        }
    }
}
