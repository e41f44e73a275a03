// The scene change with progress: Loading's own code drives the bar, then opens the Lobby.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the Loading scene in a fresh world and steps it frame by frame. Two frames reach 1 %, and
/// each frame after that adds one percent, with the slider at the label's value over 100. On the
/// frame the label reaches 100 %, the scene data already names Lobby and holds no next scenes. One
/// more frame makes Lobby the active scene and the slider is gone.
/// </summary>
public class SceneTests
{
    [Fact]
    public void LoadingCountsOnePercentAFrameThenOpensTheLobby()
    {
        World.Fresh();
        Host.StartScene("Loading");
        var label = GameObject.Find("Canvas/Slider/sliderProgessTxt").GetComponent<Text>();
        var slider = UnityEngine.Object.FindObjectOfType<Slider>();
        Host.Frame();
        Host.Frame();
        Assert.Equal("1 %", label.text);
        for (int i = 0; i < 98; i++) Host.Frame();
        Assert.Equal("99 %", label.text);
        Assert.Equal(0.99f, slider.value, 3);
        Host.Frame();
        Assert.Equal("100 %", label.text);
        Assert.Equal("Lobby", RunTimeData.Instance.SceneData.CurScene);
        Assert.Equal("", RunTimeData.Instance.SceneData.NextScenes);
        Host.Frame();
        Assert.Equal("Lobby", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Canvas/Slider"));
    }
}
