using UnityEngine;
using Spine.Unity;
using YUtils;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class WordHandSc : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
