// Stand-in for the EnhancedScroller package (namespace EnhancedUI.EnhancedScroller): a vertical list that asks its
// delegate for the number, sizes and views of its cells, creates (Instantiate of the cell prefab under the scroll
// content) only the cells inside the visible window, and recycles them by cellIdentifier as the list scrolls or reloads.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        /// <summary>Cells are recycled by this name: each prefab a scroller uses needs its own.</summary>
        public string cellIdentifier;
        [System.NonSerialized] public int cellIndex;
        [System.NonSerialized] public int dataIndex;
        [System.NonSerialized] public bool active;
        public virtual void RefreshCellView() { }
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate, linear, easeOutSine }

        /// <summary>Space between cells.</summary>
        public float spacing;

        IEnhancedScrollerDelegate _delegate;
        RectTransform _container;
        readonly List<float> _offsets = new List<float>();
        readonly List<float> _sizes = new List<float>();
        readonly List<EnhancedScrollerCellView> _active = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> _recycled = new List<EnhancedScrollerCellView>();
        float _scrollPosition;
        Coroutine _tween;

        public IEnhancedScrollerDelegate Delegate { get => _delegate; set => _delegate = value; }

        /// <summary>The height of the visible window (this object's RectTransform).</summary>
        float ViewSize => transform is RectTransform rt ? rt.sizeDelta.y : 0;
        float ContentSize => _offsets.Count == 0 ? 0 : _offsets[_offsets.Count - 1] + _sizes[_sizes.Count - 1];
        public float ScrollSize => Mathf.Max(ContentSize - ViewSize, 0);

        /// <summary>How far the list is scrolled, from 0 (top) to ScrollSize; the visible cells follow it.</summary>
        public float ScrollPosition
        {
            get => _scrollPosition;
            set
            {
                value = Mathf.Clamp(value, 0, ScrollSize);
                if (value == _scrollPosition) return;
                _scrollPosition = value;
                if (_container != null) _container.anchoredPosition = new Vector2(0, value);
                RefreshActive();
            }
        }

        void Awake()
        {
            var scrollRect = GetComponent<ScrollRect>();
            _container = scrollRect != null ? scrollRect.content : null;
            if (_container != null) return;
            var go = new GameObject("Container");
            _container = go.AddComponent<RectTransform>();
            _container.SetParent(scrollRect != null && scrollRect.viewport != null ? scrollRect.viewport : transform, false);
            if (scrollRect != null) scrollRect.content = _container;
        }

        /// <summary>Asks the delegate again for its cells: all cells are recycled, then those in view are made again.</summary>
        public void ReloadData(float scrollPositionFactor = 0)
        {
            foreach (var cell in _active.ToArray()) Recycle(cell);
            _active.Clear();
            _offsets.Clear();
            _sizes.Clear();
            if (_delegate == null) return;
            float offset = 0;
            int count = _delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++)
            {
                if (i > 0) offset += spacing;
                float size = _delegate.GetCellViewSize(this, i);
                _offsets.Add(offset);
                _sizes.Add(size);
                offset += size;
            }
            _scrollPosition = Mathf.Clamp(scrollPositionFactor * ScrollSize, 0, ScrollSize);
            RefreshActive();
        }

        /// <summary>A cell for the delegate: a recycled one of the same cellIdentifier, else a new copy of the prefab.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            var cell = _recycled.Find(c => c && c.cellIdentifier == cellPrefab.cellIdentifier);
            if (cell != null)
            {
                _recycled.Remove(cell);
                return cell;
            }
            cell = Instantiate(cellPrefab.gameObject, _container).GetComponent<EnhancedScrollerCellView>();
            cell.transform.localPosition = Vector3.zero;
            return cell;
        }

        /// <summary>Destroys every cell, shown or recycled.</summary>
        public void ClearAll()
        {
            foreach (var cell in _active) if (cell) Destroy(cell.gameObject);
            foreach (var cell in _recycled) if (cell) Destroy(cell.gameObject);
            _active.Clear();
            _recycled.Clear();
        }

        /// <summary>Scrolls so the cell of dataIndex is at the top (less scrollerOffset of the view, plus cellOffset of the cell).</summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, System.Action jumpComplete = null)
        {
            if (dataIndex < 0 || dataIndex >= _offsets.Count) return;
            float target = _offsets[dataIndex] - scrollerOffset * ViewSize + cellOffset * _sizes[dataIndex];
            if (useSpacing && dataIndex > 0) target -= spacing;
            if (_tween != null) StopCoroutine(_tween);
            if (tweenType == TweenType.immediate || tweenTime <= 0)
            {
                ScrollPosition = target;
                jumpComplete?.Invoke();
            }
            else _tween = StartCoroutine(Tween(tweenType, ScrollPosition, target, tweenTime, jumpComplete));
        }

        IEnumerator Tween(TweenType type, float from, float to, float time, System.Action done)
        {
            for (float t = 0; t < time; t += Time.deltaTime)
            {
                float k = t / time;
                ScrollPosition = from + (to - from) * (type == TweenType.easeOutSine ? Mathf.Sin(k * Mathf.PI / 2) : k);
                yield return null;
            }
            ScrollPosition = to;
            _tween = null;
            done?.Invoke();
        }

        /// <summary>Shows the cells that overlap the visible window and recycles the others.</summary>
        void RefreshActive()
        {
            if (_delegate == null) return;
            float top = _scrollPosition, bottom = _scrollPosition + ViewSize;
            var wanted = new List<int>();
            for (int i = 0; i < _offsets.Count; i++)
                if (_offsets[i] <= bottom && _offsets[i] + _sizes[i] >= top) wanted.Add(i);
            foreach (var cell in _active.ToArray())
                if (!cell || !wanted.Contains(cell.dataIndex)) { _active.Remove(cell); Recycle(cell); }
            foreach (int i in wanted)
            {
                if (_active.Exists(c => c.dataIndex == i)) continue;
                var cell = _delegate.GetCellView(this, i, i);
                cell.dataIndex = i;
                cell.cellIndex = i;
                cell.active = true;
                cell.transform.SetParent(_container, false);
                cell.transform.localPosition = new Vector3(0, -_offsets[i], 0);
                if (cell.transform is RectTransform rt) rt.sizeDelta = new Vector2(rt.sizeDelta.x, _sizes[i]);
                cell.gameObject.SetActive(true);
                _active.Add(cell);
            }
            _active.Sort((a, b) => a.dataIndex.CompareTo(b.dataIndex));
            for (int i = 0; i < _active.Count; i++) _active[i].transform.SetSiblingIndex(i);
        }

        void Recycle(EnhancedScrollerCellView cell)
        {
            if (!cell) return;
            cell.active = false;
            cell.gameObject.SetActive(false);
            _recycled.Add(cell);
        }
    }
}
