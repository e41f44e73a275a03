/*
 * Base class for controllers that are not Unity components; it ties each one to the
 * FindingLoveGame architecture instance.
 */
using QFramework;

namespace FindingLoveGame
{
   public abstract class AbstractController : IController
	{
		IArchitecture IBelongToArchitecture.GetArchitecture()
		{
			return FindingLoveGame.Interface;
		}
	} 
}
