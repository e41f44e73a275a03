/*
 * Opens the job page when this object is clicked: the prefab is loaded once and cached, and a
 * fresh copy named JobPage is placed beside the button on every click. Each click also calls AddEq
 * with 100 and sets the current work id. The loader is returned to its cache on destroy.
 */
using Common;
using Common.EventManager;
using FindingLoveGame;
using Game.View;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JobBtnSc : MonoBehaviour,IPointerClickHandler,IController
{
    
    private ResLoader mResLoader = ResLoader.Allocate();

    private GameObject jobPagePref;

    private void OnDestroy()
    {
        mResLoader.Recycle2Cache();
        mResLoader = null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (jobPagePref==null)
        {
            jobPagePref = mResLoader.LoadSync<GameObject>("JobPage");
        }
        var jobPage = Instantiate(jobPagePref, transform.parent);
        jobPage.name = "JobPage";
        this.GetSystem<IPlayerBaseSystem>().AddEq(100);
        this.GetModel<IWorkModel>().NowWorkID.Value = 10001014;

    }
    
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
    IArchitecture IBelongToArchitecture.GetArchitecture()
    {
        return FindingLoveGame.FindingLoveGame.Interface;
    }
}
