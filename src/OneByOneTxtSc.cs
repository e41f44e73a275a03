/*
 * Types a string into the attached Text one character at a time, adding one every 0.15 s in
 * Update. CallBack runs when the whole string is shown or when JumpTxt skips to the end.
 * StopOneByOne is false only while typing is under way.
 */
using Common.EventManager;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OneByOneTxtSc : MonoBehaviour
{
    public delegate void TxtCallBack();

    private Text mText;
    public TxtCallBack CallBack;
    private float mTime;
    public bool StopOneByOne = true;
    private string currStr;
    private int currCount;
    static float TXT_TIME_GAP = 0.15f;

    private void OnEnable()
    {
        mText = GetComponent<Text>();
    }

    public void StartOneByOneTxt(string str)
    {
        currStr = str;
        // An empty string ends at once and still fires the callback.
        if (currStr.Length == 0)
        {
            endAllTxt();
            return;
        }
        mTime = 0;
        currCount = 1;
        StopOneByOne = false;
        updateView();
    }

    public void JumpTxt()
    {
        mText.text = currStr;
       endAllTxt();
    }

    void endAllTxt()
    {
        StopOneByOne = true;
        CallBack?.Invoke();
    }

    // Use this for initialization
    private void Start()
    {
    }

    void updateView()
    {
        mText.text = currStr.Substring(0, currCount);
    }

    private void Update()
    {
        if (!StopOneByOne)
        {
            mTime += Time.deltaTime;
            if (mTime >= TXT_TIME_GAP)
            {
                mTime = 0;
                currCount++;
                // For a three-letter string: one letter at start, two at 0.15 s, three at 0.30 s,
                // and the end at 0.45 s when the count passes the length.
                if (currCount > currStr.Length)
                {
                    endAllTxt();
                    return;
                }

                updateView();
            }
        }
    }
}
