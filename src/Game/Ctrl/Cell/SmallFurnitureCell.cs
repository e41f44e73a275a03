/*
 * Shows one small-furniture icon with an optional red dot. A click hides the dot and passes the
 * config entry to the assigned detail callback, if there is one. The loader's textures go back to
 * its cache when the cell is destroyed.
 */
using Common;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Ctrl.Cell
{
    public class SmallFurnitureCell : MonoBehaviour
    {
        public SpawnSmallFurnitureDetailDelegate SpawnSmallFurnitureDetail;


        private Image _iconImage;
        GameObject _redPoint;

        private Button _clickBtn;

        public void InitData(SmallFurniture tmpInfo, bool redFlag)
        {
            _iconImage.sprite = mResLoader.LoadSync<Texture2D>("xiaowujian", tmpInfo.Icon ?? "").CreateSprite();
            _redPoint.SetActive(redFlag);
            // The lambda captures tmpInfo, so each click reports the entry this cell was filled
            // with.
            _clickBtn.onClick.AddListener(()=>
            {
                _redPoint.SetActive(false);
                
                if (SpawnSmallFurnitureDetail != null)
                    SpawnSmallFurnitureDetail.Invoke(tmpInfo);
            });
        }
        
        private void Awake()
        {
            _iconImage = transform.Find("IconImage").GetComponent<Image>();
            _clickBtn = transform.GetComponent<Button>();
            _redPoint = transform.Find("RedPoint").gameObject;
        }

        protected void OnDestroy()
        {
            mResLoader.Recycle2Cache();
            mResLoader = null;
        }

        private ResLoader mResLoader = ResLoader.Allocate();
    }
}
