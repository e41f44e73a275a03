using UnityEngine;

/// <summary>
/// The UI canvas of the scene (GameObject "UIRoot") and its layers: workstation holds the open windows,
/// noticestation the tips above them, recyclePool the hidden ones. A scene without one gets the "UIRoot" view.
/// </summary>
public static class UIRoot
{
    private static Transform root;

    public static Transform GetUIRoot()
    {
        if (!root)
        {
            var go = GameObject.Find("UIRoot");
            if (go == null)
            {
                go = Object.Instantiate(Resources.Load<GameObject>("UIRoot"));
                go.name = "UIRoot";
            }
            root = go.transform;
        }
        return root;
    }

    public static Transform workstation => GetUIRoot().Find("workstation");

    public static Transform noticestation => GetUIRoot().Find("noticestation");

    public static Transform recyclePool => GetUIRoot().Find("recyclePool");

    public static Transform GetNoticeStation() => noticestation;

    public static Transform GetRecyclePool() => recyclePool;
}
