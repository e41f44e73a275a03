/*
 * Clicking the button stores "Story" as the next scene in shared run-time data, then loads the
 * "Loading" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Story
{
    public class JumpToGameCore : MonoBehaviour
    {
        public Button GoToBlindDate;

        void Start()
        {
            GoToBlindDate.onClick.AddListener(Go);
        }

        public void Go()
        {
            RunTimeData.Instance.SceneData.NextScenes = "Story";
            SceneManager.LoadScene("Loading");
        }
    }
}
