/*
 * Base class for MonoBehaviour controllers, so scene components get their models and systems from
 * the FindingLoveGame architecture.
 */
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
	public abstract class AbstractFindLoveGameController : MonoBehaviour,IController
	{
		IArchitecture IBelongToArchitecture.GetArchitecture()
		{
			return FindingLoveGame.Interface;
		}
	} 

}
