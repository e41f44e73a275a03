using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
namespace Story
{
    /// <summary>
    /// A row cell that displays an amount
    /// </summary>
    public class ChatCellNew : EnhancedScrollerCellView
  {
    public Transform longBox;
    public Transform shortBox;
    
    public Image icon;


    public RectOffset textBuffer;

    ResLoader mResLoader = ResLoader.Allocate();
    Sprite mIconSprite;
    /// <summary>
    /// Set the data for this cell view. Called by the scroller
    /// </summary>
    /// <param name="data">The data model to display</param>
    public void SetData(ChatCellData data, bool calculateLayout)
    {
        //determine icon
        if (mIconSprite) Destroy(mIconSprite);
        if (cellIdentifier == "my")
        {
            icon.sprite = mIconSprite = mResLoader.LoadSync<Texture2D>("ChatToSelfIcon", data.Icon).CreateSprite();
        }
        else
        {
            icon.sprite = mIconSprite = mResLoader.LoadSync<Texture2D>("headicon", data.Icon).CreateSprite();
        }

        // Disable boxes
        shortBox.gameObject.SetActive(false);
        longBox.gameObject.SetActive(false);

        // Reference text mesh
        Text shortText = shortBox.GetChild(0).GetComponent<Text>();
        Text longText = longBox.GetChild(0).GetComponent<Text>();
        Text targetBox;

        // Pick short vs. long box
        if (data.SomeText.Length < 15)
        {
            shortBox.gameObject.SetActive(true);
            targetBox = shortText;
        }
        else
        {
            longBox.gameObject.SetActive(true);
            targetBox = longText;
        }

        // Set text
        targetBox.text = data.SomeText;

        // Example: text 50 high gives a box of 90 and, with a textBuffer of 10 top and 10 bottom,
        // a cell of 110.
        float height;
        // If we are calculating the layout, set the size delta of the parent
        // based on the height of the text
        if (calculateLayout)
        {
            // We have to force update the canvases in order to get the height of the textbox
            // for when we are resizing the scroller (which happens right after this call).
            // When this function is just getting called from Start or Update, we don't have to
            // call it.
            Canvas.ForceUpdateCanvases();

            // Get text box height
            height = targetBox.transform.GetComponent<RectTransform>().rect.height;

            // Resize the height of the longBox parent background
            RectTransform textBoxSize = longBox.GetComponent<RectTransform>();

            
            // Add buffer to the parent
            textBoxSize.sizeDelta = new Vector2(textBoxSize.rect.width, height + 40);
            

            // Cache values
            data.ChatBoxHeight = height + 40;
            data.CellSize = height + 40 + textBuffer.top + textBuffer.bottom;
        }
        else
        {
            // Apply cached values
            RectTransform textBoxSize = longBox.GetComponent<RectTransform>();
            // Only the long box has a cached height; the short box keeps its prefab size.
            if (longText.gameObject.activeSelf){
                textBoxSize.sizeDelta = new Vector2(textBoxSize.rect.width, data.ChatBoxHeight);
            }
            
        }
    }
    void Start()
    {
        if (shortBox.gameObject.activeSelf)
        {
        // Rebuild the page
        LayoutRebuilder.ForceRebuildLayoutImmediate(shortBox.GetComponent<RectTransform>());
        }

            
    }

    private void OnDestroy()
    {
        mResLoader.Recycle2Cache();
        mResLoader = null;
    }
  }
}
