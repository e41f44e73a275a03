using QFramework;
using QFramework.Example;
using UnityEngine;

public class UIKitExample_LoadFromResoruces : MonoBehaviour
{
    void Start()
    {
        UIKit.OpenPanel<UISomePanelFromResources>(UILevel.Common, null, null, "resources://UISomePanelFromResources");
    }

    void Update()
    {

    }
}
