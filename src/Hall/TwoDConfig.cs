/*
 * Inspector data read by TwoDEventListener: furniture names per screen index and one camera
 * position per screen.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Hall
{
    public class TwoDConfig : SerializedMonoBehaviour
    {
        public Dictionary<int, List<string>> FurnitureSortByScreen = new Dictionary<int, List<string>>();

        public List<Vector3> MainCameraPos = new List<Vector3>();
    }
}
