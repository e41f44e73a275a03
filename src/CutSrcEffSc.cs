/*
 * Plays a two-stage slide transition on a UI element: Show tweens it in from three widths to the
 * left and runs the caller's callback once it is centred. It then flips the element horizontally
 * and tweens it out three widths to the right. Finally it resets the scale and either despawns the
 * element to the recycle pool or destroys it.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class CutSrcEffSc : MonoBehaviour
{
    public delegate void CutCallBack();
    private CutCallBack mOnCallBack=null;
    private static float ANI_TIME = 0.5f;
    private Vector2 sizeV;

    private void OnEnable()
    {
        init();
    }

    private void init() {
        // The size is read only once per component, unless the cached sizeDelta is zero, in which
        // case it is read again on the next enable.
        if (sizeV==default(Vector2)){
            sizeV = gameObject.GetComponent<RectTransform>().sizeDelta;

        }
    }

    public void Show(CutCallBack _mOnCallBack) {
        mOnCallBack = _mOnCallBack;
        // With sizeV.x at 720, the element starts at -2160 and leaves at 2160.
        transform.localPosition = new Vector3(-sizeV.x * 3, 0,0);
        transform.DOLocalMoveX(0,ANI_TIME).OnComplete(new TweenCallback(second));

    }
    private void second() {
        mOnCallBack?.Invoke();
        transform.localScale = new Vector3(-1, 1,1);
        transform.DOLocalMoveX(sizeV.x*3, ANI_TIME).OnComplete(new TweenCallback(endFun));
    }

    protected void endFun()
    {
        transform.localScale = new Vector3(1, 1, 1);
        SpawnPool pool = PoolManager.Pools["MyPool"];
        if (pool.IsSpawned(transform))
        {
            var rp = UIRoot.GetRecyclePool();
            pool.Despawn(transform, rp);
        }
        else
        {
            Destroy(gameObject);
        }
        mOnCallBack = null;
    }


    // Update is called once per frame
    void Update()
    {
    }
}
