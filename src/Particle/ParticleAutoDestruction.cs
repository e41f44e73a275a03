/*
 * Each frame, once every child particle system has stopped, returns this object to the "MyPool"
 * pool under the recycle parent, or destroys it if that pool did not spawn it.
 */
using PathologicalGames;
using UnityEngine;

namespace Particle
{
    public class ParticleAutoDestruction : MonoBehaviour {
        private ParticleSystem[] particleSystems;
        void Start () {
            particleSystems = this.GetComponentsInChildren<ParticleSystem>();
        }
        
        void Update () {
            // With no child systems the flag stays true, so the object is released on its first
            // Update.
            bool isAllStopped = true;
            foreach (ParticleSystem ps in particleSystems) {
                if (ps.isStopped==false) {
                    isAllStopped = false;
                }
            }
            if(isAllStopped) {
                SpawnPool spawnPool = PathologicalGames.PoolManager.Pools["MyPool"];
                if(spawnPool.IsSpawned(transform)) {
                    Transform pool=UIRoot.GetRecyclePool();
                    spawnPool.Despawn(transform,pool);
                }
                else {
                    Destroy(gameObject);
                }
            }
        }
    }
}
