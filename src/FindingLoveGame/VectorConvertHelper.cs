/*
 * Converts a world position to a canvas point measured from the canvas centre, by scaling the
 * camera's viewport fraction by the canvas rect size.
 */
using UnityEngine;

namespace FindingLoveGame
{
    public class VectorConvertHelper
    {
        /// <summary>
        /// 世界坐标转UGUI坐标
        /// </summary>
        /// <param name="canvasRectTransform">UI画布Rect</param>
        /// <param name="camera">摄像机</param>
        /// <param name="worldPosition">世界坐标对象Transform.position</param>
        public static Vector2 WorldToUGUIPosition(RectTransform canvasRectTransform, Camera camera,
            Vector3 worldPosition)
        {
            Vector2 viewPortPoint = camera.WorldToViewportPoint(worldPosition);

            var sizeDelta = canvasRectTransform.rect;

            // Viewport 0.5 maps to 0; on an 800-wide canvas, x 0.75 gives 600 - 400 = 200.
            return new Vector2(
                (sizeDelta.width * viewPortPoint.x) - (sizeDelta.width * 0.5f),
                (sizeDelta.height * viewPortPoint.y) - (sizeDelta.height * 0.5f)
            );
        }
    }
}
