/*
 * Attaches red notification dots to UI transforms, at most one per transform, and recycles them.
 * Free dots wait as children of a container. ShowRedPoint takes the first free dot or instantiates
 * the loaded prefab, and HideRedPoint returns the dot to the container. Start must have run before
 * either method is called, since it builds the container and loads the prefab.
 */
using DG.Tweening;
using PathologicalGames;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using YUtils;

/// <summary>
/// 小红点管理器
/// </summary>
public class RedPointSc : MonoSingleton<RedPointSc>
{
    ResLoader mResLoader = ResLoader.Allocate();
    private GameObject redPointCntr;
    private GameObject redPointPre;

    /// <summary>
    /// Maps each marked transform to its dot; a key here means that dot is in use.
    /// </summary>
    Dictionary<Transform, GameObject> redPoints = new Dictionary<Transform, GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        redPointCntr = new GameObject();
        redPointCntr.name = "redPointCntr";
        redPointCntr.transform.parent = transform;


        redPointPre = mResLoader.LoadSync<GameObject>("RedPoint");
    }

    public void ShowRedPoint(Transform tf, Vector3 specialPosition = default(Vector3))
    {
        if (redPoints.ContainsKey(tf))
        {
            return;
        }
        var point = getOnePoint();
        point.SetParent(tf, false);
        SomeExFun.MyShow(point.transform);
        // A zero specialPosition, whether passed or defaulted, means the corner position. For
        // example, a 200x100 target with a 20x20 dot gives (95, 45), which is 5 units beyond the
        // flush corner on each axis.
        if (specialPosition == Vector3.zero)
        {
            RectTransform rect = tf.GetComponent<RectTransform>();
            RectTransform rectRedPoint = point.GetComponent<RectTransform>();
            point.transform.localPosition = new Vector3(rect.sizeDelta.x / 2 - rectRedPoint.sizeDelta.x / 2 + 5, rect.sizeDelta.y / 2 - rectRedPoint.sizeDelta.y / 2 + 5, 0);
        }
        else
        {
            point.transform.localPosition = specialPosition;
        }

        redPoints[tf] = point.gameObject;
    }

    public void HideRedPoint(Transform tf)
    {
        if (!redPoints.ContainsKey(tf))
        {
            return;
        }

        GameObject go = redPoints[tf];
        // Moving the dot back under the container is what makes it available to getOnePoint again.
        go.transform.parent = redPointCntr.transform;
        redPoints.Remove(tf);
        SomeExFun.MyHide(go.transform);
    }

    Transform getOnePoint()
    {
        if (redPointCntr.transform.childCount == 0)
        {
            GameObject.Instantiate(redPointPre, redPointCntr.transform);
        }
        return redPointCntr.transform.GetChild(0);
    }

    // Update is called once per frame
    void Update()
    {
    }

}
