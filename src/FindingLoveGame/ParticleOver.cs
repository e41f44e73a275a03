/*
 * Makes the attached particle system play once and call back when it stops, at which point it sets
 * IsFinish and raises FinishEvent for listeners.
 */
using System;
using UnityEngine;

namespace FindingLoveGame
{
	public class ParticleOver : MonoBehaviour
	{
		private bool mIsFinish = true;
		public bool IsFinish
		{
			get => mIsFinish;
			set => mIsFinish = value;
		}
		
		public Action FinishEvent;
		// Start is called before the first frame update
		private void Start()
		{
			var main = GetComponent<ParticleSystem>().main;
			main.loop = false;
			main.stopAction = ParticleSystemStopAction.Callback;
		}
		
		private void OnParticleSystemStopped()
		{
			mIsFinish = true;
			FinishEvent?.Invoke();
		}
	}
}
