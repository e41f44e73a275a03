/*
 * Pulsing guide button. On Awake it finds its GuideSpine and Image children and reads server flags
 * from IADSystem2, which decide whether the hand shows and whether the node pulses. Each time it
 * is enabled it rolls whether the icon appears. Each frame, when pulsing is on, the scale steps
 * back and forth between about 1.0 and 1.1.
 */
using System;
using QFramework;
using Spine.Unity;
using UnityEngine;
using Config;
namespace FindingLoveGame
{
    public class scaleAnima : MonoBehaviour,IController
    {
        public Transform ts;
        public Transform icon;
        public Transform spTs;
        private bool scaleState = true;
        private bool isShowHand = true;
        private bool isScale = true;
        /// <summary>
        /// Percent chance taken from j07 times 100; Awake replaces the default of 100.
        /// </summary>
        private float iconShowRate = 100f;
        private void Awake () {
		    ts = this.transform;
            // The children must be named GuideSpine and Image; spTs is used right away when the
            // hand's visibility is set.
            spTs = this.transform.Find("GuideSpine");
            icon = this.transform.Find("Image");
            isShowHand = this.GetSystem<IADSystem2>().a01;
            isScale = this.GetSystem<IADSystem2>().a02;
            iconShowRate = this.GetSystem<IADSystem2>().j07 * 100;
            spTs.gameObject.SetActive(isShowHand);
        }
        private void OnEnable() {
            // Random.Range with ints excludes 100, so check is 0 to 99. Example: j07 of 0.3 gives
            // a rate of 30, and the icon shows when check is 0 to 29.
            var check = UnityEngine.Random.Range(0, 100);
            Log.I("iconShowRate :" + iconShowRate + "checkNum : " + check);
            icon.gameObject.SetActive(iconShowRate > check);
        }
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            if(isScale){
                scaleAc();
            }
        }
        private void scaleAc() {
            // The direction flips once the scale leaves the 1.0 to 1.1 range; the x value drives x
            // and y, and z is set to 0.
            if(ts.localScale.x > 1.1f ||  ts.localScale.x < 1.0f) {
			    scaleState = !scaleState;
		    }
		    if(scaleState) {
                float scale = ts.localScale.x;
			    // Each frame adds 0.0012, so the pace depends on frame rate. Example: from 1.0 it
			    // takes 84 frames to pass 1.1.
			    ts.localScale = new Vector3(scale + 0.0012f,scale + 0.0012f,0);
		    } else {
                float scale = ts.localScale.x;
			    ts.localScale = new Vector3(scale - 0.0012f,scale - 0.0012f,0);
		    }
        }
        public QFramework.IArchitecture GetArchitecture()
		{
			return FindingLoveGame.Interface;
        }
    }
}
