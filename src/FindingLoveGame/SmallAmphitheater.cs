/*
 * Drives one small-theater performer. On enable it requeues its Spine animation, or sets an
 * Animator flag for the object named 4, and each finished non-looping play either replays, hides
 * the object, or ends with smoke and a leave command. GetReward, called on a tap, hides the mesh
 * and shows smoke, reveals a follow-up object after 0.4 seconds, then after 0.5 more grants money
 * scaled from the per-second salary, sends an over command and deactivates itself. The GameObject
 * name selects the behaviour and is parsed as the integer id sent in commands.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FindingLoveGame;
using Manager;
using PathologicalGames;
using QFramework;
using Spine;
using Spine.Unity;
using UnityEngine;
using Utils;

namespace FindingLoveGame
{
    public class SmallAmphitheater : AbstractFindLoveGameController
    {
        public AmphitheaterType type = AmphitheaterType.Normal;
        
        public SmallAmphitheaterInfo Info;
        
        /// <summary>
        /// Non-looping plays completed since the last OnEnable, compared against the repeat count
        /// for performers 3, 5, 7 and 8.
        /// </summary>
        private int mCount = 0;

        /// <summary>
        /// Blocks a second GetReward while the reward sequence runs; set back to true in the
        /// sequence's last callback.
        /// </summary>
        private bool mCanGetReward = true;

        /// <summary>
        /// A,Count
        /// </summary>
        private Dictionary<int, int> mAgainCountDict;
        
       

        public void Start()
        {
            // Maps a performer's numeric name to how many non-looping plays it completes before
            // leaving, e.g. performer 3 plays 4 times. Keys must match the case labels in
            // OnStateEvent, or the lookup there throws KeyNotFoundException.
            mAgainCountDict = new Dictionary<int, int>()
            {
                { 3, 4 },
                { 5, 5 },
                { 7, 2 },
                { 8, 5 },
            };
            var skeletonAnimation = this.GetComponent<SkeletonAnimation>();
            if (skeletonAnimation)
            {
                // Every animation completion on the Spine state is routed to OnStateEvent.
                skeletonAnimation.state.Complete += OnStateEvent;
            }
        }

        public void GetReward()
        {
            if (!mCanGetReward)
            {
                return;
            }
            mCanGetReward = false;
            // The follow-up objects 2_2 and 1_1 are looked up as children of the scene object
            // named Amphitheater.
            var parent = GameObject.Find("Amphitheater").transform;
            var meshRender = GetComponent<MeshRenderer>();
            if (meshRender)
            {
                meshRender.enabled = false;
            }

            // Spawns a pooled white smoke effect under the same parent, placed one unit above this
            // object.
            Transform smoke = PoolManager.Pools["MyPool"].Spawn("SmokeExplosionWhite", transform.parent);
            Vector3 smokePos = this.transform.position;
            smokePos.y ++;
            smoke.position = smokePos;
            
            var s = DOTween.Sequence();
            s.AppendInterval(0.4f);
            s.AppendCallback(() =>
            {
                // Performer 2 reveals the fixed child 2_2; any other performer moves 1_1 to its
                // own position before showing it.
                if (this.name == "2")
                {
                    parent.Find("2_2").gameObject.SetActive(true);
                }
                else
                {
                    var p = parent.Find("1_1");
                    p.position = this.transform.position;
                    p.gameObject.SetActive(true);
                }
            });
            s.AppendInterval(0.5f);
            s.AppendCallback(() =>
            {
                // The reward is the current per-second salary times Theatre_Reward, truncated
                // toward zero by the int cast; e.g. a salary of 12.5 and a factor of 10 give 125.
                int count = (int)(MonoSingleton<JobSgltSc>.Instance.GetCurrPerSecTotalSalary * TheGameUtils.Theatre_Reward);
                this.GetSystem<IPlayerBaseSystem>().AddMoney(count);
                
                MonoSingleton<Base.CommonUI>.Instance.ShowGoldTip(count);
                
                // The name must parse as an integer here, or Convert.ToInt32 throws
                // FormatException.
                this.SendCommand(new SmallAmphitheaterOverCommand(Convert.ToInt32(gameObject.name)));
                if (meshRender)
                {
                    // Restores the renderer hidden at the start so the object is visible when it
                    // is next enabled.
                    meshRender.enabled = true;
                }
                
                gameObject.SetActive(false);
                // Re-arms GetReward only after deactivation, so taps during the 0.9-second
                // sequence are ignored.
                mCanGetReward = true;
            });

            
        }
        private void OnStateEvent( TrackEntry trackEntry ) {
            // Complete also fires at the end of each cycle of a looping entry; only non-looping
            // entries are handled.
            if (!trackEntry.Loop)
            {
                var skeletonAnimation = this.GetComponent<SkeletonAnimation>();

                switch (this.name)
                {
                    case "3":
                    case "5":
                    case "7":
                    case "8":
                    {
                        // Example: performer 5, with a count of 5, queues the animation again
                        // after completions 1 to 4 and calls AfterExec on the fifth.
                        mCount++;
                        if (mCount < mAgainCountDict[Convert.ToInt32(this.name)])
                        {
                            // Queues the same animation non-looping with no delay, so another
                            // Complete will arrive for it.
                            skeletonAnimation.state.AddAnimation(0, skeletonAnimation.AnimationName, false, 0);
                            break;
                        }
                        
                        AfterExec();
                        break;
                    }
                    
                    default:
                    {
                        // Names containing an underscore, such as 2_2 and 1_1, just hide
                        // themselves, with no smoke and no leave command.
                        if (name.Contains("_"))
                        {
                            gameObject.SetActive(false);
                            break;
                        }
                        
                        AfterExec();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 动画结束执行
        /// </summary>
        private void AfterExec()
        {
            Debug.Log("执行方法");
            Transform smoke = PoolManager.Pools["MyPool"].Spawn("SmokeExplosionWhite", transform.parent);
            Vector3 startPoint = this.transform.position;
            Vector3 smokePos = startPoint;
            smokePos.y ++;
            smoke.position = smokePos;

            // An object named shengji skips the leave command; any other name is parsed as the id,
            // and the position before hiding is sent as the walk start point.
            if (this.gameObject.name != "shengji")
            {
                this.SendCommand(new SmallAmphitheaterLeaveCommand(Convert.ToInt32(this.gameObject.name), startPoint));
            }
            gameObject.SetActive(false);
        }

        private void OnEnable()
        {
            // Resets the repeat counter so a re-enabled performer plays its full count again.
            mCount = 0;
            print($"类型： {this.type}");
            var type = Convert.ToInt32(this.type);
            print(type.Equals(1));
            
            if (this.name == "4")
            {
                // Performer 4 is driven by an Animator's Chat flag rather than by Spine.
                this.GetComponent<Animator>().SetBool("Chat",true);
            }
            else
            {
                var skeletonAnimation = this.GetComponent<SkeletonAnimation>();
                if (skeletonAnimation)
                {
                    
                    Debug.Log(skeletonAnimation.AnimationName);
                    // Skips the requeue while the Spine state has not been created yet.
                    if (skeletonAnimation.state != null)
                    {
                        // Requeues the configured animation with its own loop flag each time the
                        // object is enabled.
                        skeletonAnimation.state.AddAnimation(0, skeletonAnimation.AnimationName, skeletonAnimation.loop, 0);
                    }
                }
            }
        }
    }
}
