/*
 * Listens for theater events and plays the matching walk-in, walk-out, carry and furniture-upgrade
 * animations, and turns taps on reward performers into GetReward calls. Performers are children
 * named by their id; ids 1, 2 and 4 appear in place, while any other id is first reached by the
 * shared Walk object tweening to its x. Leave events walk Walk back to its starting x and then
 * send the over command. Every handler is unregistered when this GameObject is destroyed, and all
 * walks move at 3 units per second.
 */
using System;
using DG.Tweening;
using PathologicalGames;
using QFramework;
using Spine.Unity;
using UnityEngine;

namespace FindingLoveGame
{
    public class SmallAmphitheaterManager : AbstractFindLoveGameController
    {
        /// <summary>
        /// One walker is reused for every arrival and departure, so overlapping events reposition
        /// the same object.
        /// </summary>
        public GameObject Walk;
        /// <summary>
        /// Move1 is the default carrier; Move2 is used when the target y is within 0.36 of -1.82.
        /// </summary>
        public GameObject Move1;
        public GameObject Move2;
        public GameObject FurnitureUpdate;

        /// <summary>
        /// Only colliders on these layers are considered for reward taps.
        /// </summary>
        public LayerMask TargetLayers;


        private Transform mTransform;
        /// <summary>
        /// Walk's scene position, captured in Start; walks start from and return to this x.
        /// </summary>
        private Vector3 walkStartPos;

        private void Start()
        {
            // Captured before any handler moves Walk, since both walk handlers measure from this
            // x.
            walkStartPos = Walk.transform.position;
            mTransform = this.transform;
            this.RegisterEvent<SpawnSmallAmphitheaterEvent>(e =>
            {
                // Finds the direct child whose name is the id, e.g. id 3 finds child "3".
                var performer = mTransform.Find($"{e.Info.Id.Value}");
                if (e.Info.Id.Value == 1)
                {
                    // The int overload excludes the maximum, so one of children 0 to 2 is shown at
                    // random.
                    int index = UnityEngine.Random.Range(0, 3);
                    performer.GetChild(index).gameObject.SetActive(true);
                    performer.GetChild(index).GetComponent<SmallAmphitheater>().Info = e.Info;
                }

                else if (e.Info.Id.Value == 2)
                {
                    performer.gameObject.SetActive(true);
                    performer.GetComponent<SmallAmphitheater>().Info = e.Info;
                }
                else if (e.Info.Id.Value == 4)
                {
                    performer.gameObject.SetActive(true);
                    performer.GetComponent<SmallAmphitheater>().Info = e.Info;
                }
                else
                {
                    // Faces right with scale 1 and starts at the stored x, on the performer's row.
                    Walk.SetActive(true);
                    Walk.transform.localScale = new Vector3(1,1,1);
                    var v3 = walkStartPos;
                    v3.y = performer.position.y;
                    Walk.transform.position = v3;
                    
                    // Speed is 3 units per second: a start x of 9 and a performer x of 3 give a
                    // 2-second walk.
                    var duration = ((v3.x - performer.position.x)) / 3;
                    
                    var s = DOTween.Sequence();
                    s.Append(Walk.transform.DOMoveX(performer.position.x, duration).SetEase(Ease.Linear));
                    s.AppendCallback((() =>
                    {
                        performer.gameObject.SetActive(true);
                        // The performer appears and gets its info only once the walk ends, then
                        // Walk hides.
                        performer.GetComponent<SmallAmphitheater>().Info = e.Info;
                        Walk.SetActive(false);
                    }));
                }
            }).UnRegisterWhenGameObjectDestroyed(gameObject);

            this.RegisterEvent<SmallAmphitheaterLeaveEvent>(e =>
            {
                if (e.Id != 1 || e.Id != 2)
                {
                    Walk.SetActive(true);
                    // Flipped with x scale -1 and placed at the performer's position for the walk
                    // back.
                    Walk.transform.localScale = new Vector3(-1,1,1);
                    Walk.transform.position = e.StartPoint;
                    
                    Vector3 v3 = e.StartPoint;
                    v3.x = walkStartPos.x;
                    
                    
                    
                    // Absolute distance over speed 3; from x 3 back to x 9 takes 2 seconds.
                    var duration = (Math.Abs(v3.x - e.StartPoint.x)) / 3;
                
                    var s = DOTween.Sequence();
                    s.Append(Walk.transform.DOMoveX(walkStartPos.x, duration).SetEase(Ease.Linear));
                    s.AppendCallback((() =>
                    {
                        Walk.SetActive(false);

                        // The over command goes out only after the walker has reached its start x.
                        this.SendCommand(new SmallAmphitheaterOverCommand(e.Id));
                    }));
                    
                }
                
            }).UnRegisterWhenGameObjectDestroyed(gameObject);

            this.RegisterEvent<SpawnCarryAnimEvent>(e =>
            {
                var move = Move1;

                // The carrier starts 6 units right of and 0.35 below the target, so each carry
                // walk lasts 6 / 3 = 2 seconds.
                var v3 = new Vector3(e.AimPos.x + 6f, e.AimPos.y-0.35f, 0);
                // Example: a target y of -1.5 is 0.32 away from -1.82 and picks Move2; a y of -2.3
                // is 0.48 away and keeps Move1.
                if (Math.Abs(e.AimPos.y - -1.82f) <= 0.36f)
                {
                    move = Move2;
                }

                move.SetActive(true);
                move.transform.position = v3;
                
                var duration = (Math.Abs(e.AimPos.x - v3.x)) / 3;
                                
                var s = DOTween.Sequence();
                s.Append(move.transform.DOMoveX(e.AimPos.x, duration).SetEase(Ease.Linear));
                s.AppendCallback((() =>
                {
                    // On arrival a pooled smoke puff appears one unit above the carrier, which
                    // hides before the event's callback receives its LevelEvent.
                    Transform smoke = PoolManager.Pools["MyPool"].Spawn("SmokeExplosionWhite", transform.parent);
                    Vector3 smokePos = move.transform.position;
                    smokePos.y ++;
                    smoke.position = smokePos;
                    
                    move.SetActive(false);
                    e.Cb?.Invoke(e.LevelEvent);
                }));
            }).UnRegisterWhenGameObjectDestroyed(gameObject);

            this.RegisterEvent<FurnitureUpdateAnimEvent>((e) =>
            {
                Debug.Log("升级噗噗欧");
                var move = FurnitureUpdate;
                move.transform.position = e.AimPos;
                move.SetActive(true);
                
                
                var s = DOTween.Sequence();
                // The upgrade effect stays at the target for a fixed 2 seconds, then hides and
                // runs the callback.
                s.AppendInterval(2f);
                s.AppendCallback((() =>
                {
                    move.SetActive(false);
                    e.Cb?.Invoke();
                }));
            }).UnRegisterWhenGameObjectDestroyed(gameObject);
        }

        private void Update()
        {
            // On each left-button press every 2D collider under the pointer is tested, so
            // overlapping reward performers on target layers are all rewarded by one tap.
            if (Input.GetMouseButtonDown(0))
            {
                // Camera.main is the camera tagged MainCamera; the z component is dropped when
                // converting to Vector2.
                Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Collider2D[] cols =Physics2D.OverlapPointAll(worldPoint);
                if (cols.Length != 0)
                {
                    foreach (Collider2D col in cols)
                    {
                        if (IsInLayerMask(col.gameObject,TargetLayers))
                        {
                            var item = col.gameObject.GetComponent<SmallAmphitheater>();
                            // Only performers of type Reward respond; GetReward itself ignores
                            // repeats while its sequence runs.
                            if (item && item.type == AmphitheaterType.Reward)
                            {
                                item.GetReward();
                            }
                        }
                    }
                }
                
            }
        }
        /// <summary>
        /// 检查是否在layermask内
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="layerMask"></param>
        /// <returns></returns>
        bool IsInLayerMask(GameObject obj, LayerMask layerMask)
        {
            // Builds the one-bit mask for the object's layer and tests it against the mask; e.g.
            // layer 8 gives 256.
            int objLayerMask = (1 << obj.layer);
            if ((layerMask.value & objLayerMask) > 0)
                return true;
            return false;
        }
    }

}
