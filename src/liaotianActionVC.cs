/*
 * Runs when an animator state exits: it hides the animated object, clears its Chat flag, spawns
 * pooled white smoke one unit above it and sends a leave command.
 */
using QFramework;
using UnityEngine;

public class liaotianActionVC : StateMachineBehaviour,IController
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SetActive(false);
        animator.SetBool("Chat",false);
        
        //对话消失特效
        
        Transform explosionVFX = PathologicalGames.PoolManager.Pools[
                "MyPool"]
            .Spawn(
                "SmokeExplosionWhite",
                animator.transform.parent);
        var pos = animator.transform.position;
        var smokePos = pos;
        smokePos.y += 1.0f;
        explosionVFX.position = smokePos;
        // The object's name must parse as an int or Convert.ToInt32 throws. The position passed is
        // the original one, not the raised smoke position.
        this.SendCommand(new FindingLoveGame.SmallAmphitheaterLeaveCommand(System.Convert.ToInt32(animator.gameObject.name),pos));
    }

   
    public IArchitecture GetArchitecture()
    {
        return Architecture<FindingLoveGame.FindingLoveGame>.Interface;
    }


}
