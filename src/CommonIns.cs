/*
 * Keeps static Ins pointing at this component while it is enabled and sets it back to null when it
 * is disabled.
 */
using UnityEngine;

public class CommonIns<T> : MonoBehaviour where T : MonoBehaviour
{
   public static T Ins;

    private void OnEnable()
    {
        Ins = this as T;
    }
    void Start()
    {
        
    }
    private void OnDisable()
    {
        Ins = null;
    }
    void Update()
    {
        
    }


}
