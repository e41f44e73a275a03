/*
 * Runs the game's step-by-step tutorial as a singleton, with the current step id kept in the
 * player data's GuideId. A step begins when a screen calls SendMsg with a matching message, when
 * guideEnd chains to the next id through selfStart, or when Update sees the workstation's child
 * count reach the awaited value. guideStart loads the step's config, picks the button to press in
 * specialUIFun, lifts that button above the guide overlay, and types up to three lines of text
 * through OneByOneTxtSc. Pressing the button calls guideEnd, and so does the workstation gaining a
 * window when the step's Force is zero. guideEnd then either moves GuideId to NextId or marks the
 * tutorial closed through GuideId and a PlayerPrefs flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.EventManager;
using DG.Tweening;
using FindingLoveGame;
using Game.View;
using Hall;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using YUtils;
using Debug = UnityEngine.Debug;

public class GuideSgltSc : MonoSingleton<GuideSgltSc>, IController
{

	/// <summary>
	/// Set when the saved id is Close or the closeGuide PlayerPrefs flag is 1; Init and SendMsg
	/// then return without starting anything.
	/// </summary>
	public bool closeGuide;
	/// <summary>
	/// Filled from LoadingGameConf in OnEnable and keyed by config Id, which is also the GuideId
	/// value; a repeated Id makes Dictionary.Add throw.
	/// </summary>
	public Dictionary<int, GuideCfg> GuideCfgs = new Dictionary<int, GuideCfg>();
	/// <summary>
	/// What Update polls the workstation for: BeHide ends the step once it holds more than one
	/// child, BeShow starts the next step once it holds exactly one.
	/// </summary>
	private enum WaitType
	{
		None,
		BeHide,
		BeShow
	}

	private ResLoader mResLoader = ResLoader.Allocate();
	private Transform workstation;
	private GuideLayerSc guideLayerSc;
	public Canvas uiCanvas;
	private Transform currPre;
	public OneByOneTxtSc CurrOneByOneTxtSc;
	public GuideCfg currGuideCfg;
	/// <summary>
	/// Button the player must press to finish the current step; it is null for Eighth, and the
	/// show, hide and listener steps all tolerate null.
	/// </summary>
	private Transform currClkBtn;
	private Transform lobbyTf;
	/// <summary>
	/// Original layer of the Ninth step's button, put back in onGuideBtnClk.
	/// </summary>
	private int tempLayer;


	private void Awake()
	{
		var PBM = MonoSingleton<AllSgltSc>.Instance.PBM;
		// Steps Zero and Second to Seventh are not resumed mid-way: a player saved on any of them
		// restarts at First, Close turns the guide off, and later ids are kept as saved.
		var guideId = (SpecialGuideId)PBM.GuideId.Value;
		switch (guideId)
		{
			case SpecialGuideId.Zero:
			case SpecialGuideId.Second:
			case SpecialGuideId.Third:
			case SpecialGuideId.Fourth:
			case SpecialGuideId.Fifth:
			case SpecialGuideId.Sixth:
			case SpecialGuideId.Seventh:
				guideId = SpecialGuideId.First;
				break;
			case SpecialGuideId.Close:
				closeGuide = true;
				break;
		}
		PBM.GuideId.Value = (int)guideId;


	}

	private Transform currGuideOnTf;
	private int txtCount;
	private bool waitLobbyWinBeHide;

	private WaitType waitType;


	private void OnEnable()
	{
		uiCanvas = UIRoot.GetUIRoot().GetComponent<Canvas>();
		workstation = uiCanvas.transform.Find("workstation");


		lobbyTf = MonoSingleton<WindowManager>.Instance.GetWindow<LobbyWindow>(WindowType.LobbyWindow).GetRoot();
		var cPre = mResLoader.LoadSync<GameObject>("GuideLayer");
		// The overlay is made under the recycle pool, sorted one above the UI canvas, and starts
		// hidden until guideStart shows it.
		guideLayerSc = Instantiate(cPre, UIRoot.recyclePool).transform.GetComponent<GuideLayerSc>();
		guideLayerSc.transform.GetComponent<Canvas>().sortingOrder = uiCanvas.sortingOrder + 1;
		guideLayerSc.transform.MyHide();
		foreach (var item in MonoSingleton<LoadingGameConf>.Instance.GuideCfgs)
		{
			GuideCfgs.Add(item.Value.Id, item.Value);
		}

	}

	public void Init()
	{
		// The flag written by guideEnd keeps the guide off even when the saved GuideId is not
		// Close.
		if (PlayerPrefs.GetInt("closeGuide") == 1)
		{
			closeGuide = true;
		}
		if (closeGuide)
		{
			return;
		}
		guideStart();
	}
	void Start () {
		
	}

	private void guideStart()
	{
		// The step config comes from the saved id; specialUIFun may swap it (for Second) before
		// the overlay is shown.
		currGuideCfg = GuideCfgs[MonoSingleton<AllSgltSc>.Instance.PBM.GuideId.Value];
		specialUIFun();
		guideLayerSc.Show();
		// Eighth has no button or text: it shows only the prefab from getPreById inside the
		// overlay, which guideEnd destroys.
		if ((SpecialGuideId)currGuideCfg.Id == SpecialGuideId.Eighth)
		{
			currPre = Instantiate(getPreById(), guideLayerSc.transform).transform;
			return;
		}
		// The button gets its own Canvas above the overlay so it stays visible and clickable
		// through it.
		showGameObj(currClkBtn);
		currClkBtn?.GetComponent<Button>().onClick.AddListener(onGuideBtnClk);


		CurrOneByOneTxtSc = guideLayerSc.GuideTxt.GetComponentInChildren<OneByOneTxtSc>();

		// showTxt increments before reading, so resetting to 0 makes the first line Desc1.
		txtCount = 0;
		showTxt();
		guideLayerSc.ChangeLayerToHideBtn();

	}

	private void guideStartForNinth()
	{
		
	}

	private int getCurrLvlNum()
	{
		// Returns the current chapter's JumpTo, or 1 when there is no chapter data yet.
		var chapter = this.GetModel<IStoryModel>().GetChapterDataDict();
		var curr = this.GetModel<IStoryModel>().GetChapterIndex();
		var jumpValue = 1;
		if (chapter.Keys.Count != 0)
			jumpValue = chapter[curr.ToString()].JumpTo;
		return jumpValue;
	}

	private void specialUIFun()
	{
		switch ((SpecialGuideId)currGuideCfg.Id)
		{
			case SpecialGuideId.Second:
				
					// Second stands for the level-start step: the id becomes twice the level
					// number, e.g. JumpTo 3 selects config 6, which is then set up like Fourth and
					// Sixth.
					MonoSingleton<AllSgltSc>.Instance.PBM.GuideId.Value = getCurrLvlNum() * 2;
					currGuideCfg = GuideCfgs[MonoSingleton<AllSgltSc>.Instance.PBM.GuideId.Value];
					lvlStartSpecial();
				break;
			case SpecialGuideId.Fourth:
				lvlStartSpecial();
				break;
			case SpecialGuideId.First:
				currClkBtn = MonoSingleton<WindowManager>.Instance.
					GetWindow<LobbyWindow>(WindowType.LobbyWindow)
					.GetRoot().Find("Bottom/RightBox/QuickGameBtn");
				break;
			case SpecialGuideId.Third:
				// Third, Fifth and Seventh search the transform passed to SendMsg, so they need a
				// message that carried one.
				currClkBtn = currGuideOnTf.Find("NextBtn");
				break;
			case SpecialGuideId.Fifth:
				currClkBtn = currGuideOnTf.Find("NextBtn");
				break;
			case SpecialGuideId.Sixth:
				lvlStartSpecial();
				break;
			case SpecialGuideId.Seventh:
				currClkBtn = currGuideOnTf.Find("HomeBtn");
				break;
			case SpecialGuideId.Eighth:
				currClkBtn = null;
				break;
			case SpecialGuideId.Ninth:
				currClkBtn = MonoSingleton<WindowManager>.Instance.
						GetWindow<LobbyWindow>(WindowType.LobbyWindow).GetRoot()
					.Find("Bottom/NormalFurniture/Viewport/Content").GetChild(1).Find("UnLock");
				// The button is moved to the UI layer for this step only.
				tempLayer = currClkBtn.gameObject.layer;
				currClkBtn.gameObject.layer = TheGameUtils.UI_LAYER_NUM;
				break;
			case SpecialGuideId.Tenth:
				currClkBtn = lobbyTf.Find("SafeArea/Top/Task");
				// The Task object gets a Button here so guideStart can attach onGuideBtnClk to it.
				currClkBtn.gameObject.AddComponent<Button>();
				break;
			case SpecialGuideId.Eleventh:
				currClkBtn =lobbyTf.Find("SafeArea/JobLobbyBtn");
				break;
			
			
				
		}
		// setUI receives the id after any Second remap, together with the chosen button or null.
		guideLayerSc.setUI(currGuideCfg.Id, currClkBtn);
	}

	private void lvlStartSpecial()
	{
		// Hides the back button at once, but waits the chat animation time plus 0.8 s before
		// raising and wiring OneBtn; removing the listener first keeps a single one if the step
		// runs again.
		currClkBtn = currGuideOnTf.Find("SafeArea/BottomPanel/Bottom/OneBtn");
		currGuideOnTf.Find("SafeArea/Top/BackBtn").MyHide();
		SomeUtils.WaitSecFun(() =>
		{
			showGameObj(currClkBtn);
			currClkBtn.GetComponent<Button>().onClick.RemoveListener( onGuideBtnClk);
			currClkBtn.GetComponent<Button>().onClick.AddListener(onGuideBtnClk);
		},Story.Chat.ANI_TIME+0.8f);
	}


	private GameObject getPreById()
	{
		return mResLoader.LoadSync<GameObject>("GuidePre_8");
	}

	public void guideEnd()
	{
		if (currPre)
		{
			Destroy(currPre.gameObject);
		}

		guideLayerSc.Hide();
		// Dropping the Canvas and raycaster puts the button back under the overlay's sorting.
		hideGameObj(currClkBtn);
        Log.I("guideEnd:  {0}", currGuideCfg.NextId);
		// A positive NextId chains to the next step; zero or below ends the tutorial, which is
		// stored both in GuideId and in PlayerPrefs and then saved online.
		if (currGuideCfg.NextId > 0)
		{
			MonoSingleton<AllSgltSc>.Instance.PBM.GuideId.Value = currGuideCfg.NextId;
			selfStart();
		}
		else
		{
			MonoSingleton<AllSgltSc>.Instance.PBM.GuideId.Value = (int)SpecialGuideId.Close;
			PlayerPrefs.SetInt("closeGuide",1);
			Log.I("引导结束！");
			this.SendCommand(new SaveDataCommand(NetStatus.Online));
		}
	}

	private void selfStart()
	{
		
		//下个引导等窗口开启才开始
		var id = (SpecialGuideId) (MonoSingleton<AllSgltSc>.Instance.PBM.GuideId.Value);
		// Only Eighth to Eleventh start without a message: the first three after 0.1 s, Eleventh
		// once Update sees a single workstation child; every other next step waits for SendMsg.
		switch (id)
		{
			case SpecialGuideId.Eighth:
			case SpecialGuideId.Ninth:
			case SpecialGuideId.Tenth:
				MonoSingleton<AllSgltSc>.Instance.WaitSecFun(() =>
				{
					guideStart();
				}, 0.1f);
				break;
			case SpecialGuideId.Eleventh:
				MonoSingleton<AllSgltSc>.Instance.WaitOneFrame(() =>
				{
					waitType = WaitType.BeShow;
				});
				break;
			
		}
	}

	public void SendMsg(GuideMsg gm, Transform tf = null)
	{
		if (closeGuide)
		{
			return;
		}
		// Matches by text, not equality: the message's number must contain the current id's
		// digits, e.g. message 35 starts a step whose id is 3, 5 or 35.
		if (((int) gm).ToString().Contains(MonoSingleton<AllSgltSc>.Instance.PBM.GuideId.Value.ToString()))
		{
			// Stored before guideStart because specialUIFun searches this transform for the step's
			// buttons.
			currGuideOnTf = tf;
			guideStart();
		}
	}
	
	private void showTxt()
	{
		if (CurrOneByOneTxtSc == null)
		{
			return;
		}
		txtCount++;
		// Lines Desc1 to Desc3 are shown one per call; after the third, further calls do nothing.
		if (txtCount > 3)
		{
			return;
		}
		
		// The text is read by reflection from the config property named Desc plus the count.
		var tString =   (string)currGuideCfg.GetType().GetProperty("Desc"+ txtCount.ToString()).GetValue(currGuideCfg);
		// showHand runs each time a line finishes typing.
		CurrOneByOneTxtSc.CallBack = showHand;
		CurrOneByOneTxtSc.StartOneByOneTxt(tString);
	}
	void showHand()
	{
		// After the third line the hand appears; if Force converts to false the button also loses
		// its raised Canvas and the step ends by itself when a window opens in the workstation.
		if (txtCount >= 3)
		{
			if (!Convert.ToBoolean( MonoSingleton<GuideSgltSc>.Instance.currGuideCfg.Force))
			{
				waitType = WaitType.BeHide;
				hideGameObj(currClkBtn);
			}
			guideLayerSc.ShowSpineHand();
		}
		else
		{
			// Before the last line, an empty next Desc jumps the count to 3 and shows the hand at
			// once; a non-empty one waits for OnClk.
			var tString =   (string)currGuideCfg.GetType().GetProperty($"Desc{txtCount+1}" ).GetValue(currGuideCfg);
			if (tString == "")
			{
				txtCount = 3;
				showHand();
			}
		}
	}

	public void OnClk()
	{
		// A tap finishes the line being typed, or starts the next Desc if typing is done; Eighth
		// has no text, so taps are ignored.
		if ((SpecialGuideId) (currGuideCfg.Id) != SpecialGuideId.Eighth)
		{
			if (!CurrOneByOneTxtSc.StopOneByOne)
			{
				CurrOneByOneTxtSc.JumpTxt();
			}
			else
			{
				showTxt();
			}
		}
		
	}
	
	void onGuideBtnClk()
	{
		// Removed first so one press ends the step only once, even if guideStart later wires the
		// same button again.
		currClkBtn.GetComponent<Button>().onClick.RemoveListener(onGuideBtnClk);
		// The step ends here, so Update no longer waits for a window to end it again.
		waitType = WaitType.None;
		if ((SpecialGuideId)currGuideCfg.Id == SpecialGuideId.Ninth)
		{
			currClkBtn.gameObject.layer = tempLayer;
		}
		guideEnd();
	}
	void hideGameObj(Transform tf)
	{
		if (tf == null)
		{
			return;
		}
		// Removes the Canvas and raycaster whether showGameObj added them or they were already
		// there.
		var gr = tf.GetComponent<GraphicRaycaster>();
		var cs = tf.GetComponent<Canvas>();
		
		
		Destroy(gr);
		Destroy(cs);
	}
	void showGameObj(Transform tf)
	{
		if (tf == null)
		{
			return;
		}

		var cs = tf.GetComponent<Canvas>();
		var gr = tf.GetComponent<GraphicRaycaster>();
		
		if (cs)
		{
			cs.overrideSorting = true;
		}
		else
		{
			cs = tf.gameObject.AddComponent<Canvas>();
			
		}
		
		cs.overrideSorting = true;
		// Two above the UI canvas and one above the overlay, so the button draws and takes clicks
		// over the guide layer.
		cs.sortingOrder = uiCanvas.sortingOrder + 2;
		// The raycaster lets the nested Canvas receive pointer clicks.
		if (gr == null)
		{
			tf.gameObject.AddComponent<GraphicRaycaster>();
		}
	}



	// Update is called once per frame
	void Update () {
		// Each case clears waitType before acting, so it fires once per wait.
		switch (waitType)
		{
				case WaitType.BeHide:
					if (workstation.childCount>1)
					{
					waitType = WaitType.None;
					guideEnd();
					}
					break;
				case  WaitType.BeShow:
					if (workstation.childCount==1)
					{
						waitType = WaitType.None;
						guideStart();
					}
					break;
		}
	}

    IArchitecture IBelongToArchitecture.GetArchitecture()
    {
	    return  FindingLoveGame.FindingLoveGame.Interface;
    }
}
