using UnityEngine;
using Xunit;

public class EngineLoopTests
{
    [Fact]
    public void LopAutoDeleteRemovesItsObjectOnceTheTimerHasRun()
    {
        Host.Reset();
        GameObject piece = Scenes.Make("piece");
        piece.Add<LopAutoDelete>(l => l.timer = 0.1f);
        Host.Frames(4);
        Assert.NotNull(GameObject.Find("piece"));
        Host.Frames(4);
        Assert.Null(GameObject.Find("piece"));
    }

    /// <summary>
    /// Records, in call order, which of the button's messages reached its object, using the method
    /// names exactly as the button sends them.
    /// </summary>
    class Receiver : MonoBehaviour
    {
        public string got = string.Empty;
        void OnTap() { got += "tap "; }
        void OnReleseFirst() { got += "first "; }
        void OnReleseSecond() { got += "second "; }
    }

    [Fact]
    public void APressOnAVisibleButtonSendsOnTapAndSwitchesItsFrames()
    {
        Host.Reset();
        Scenes.Camera();
        GameObject button = LevelSelectScene.Button("play", 0, 0);
        button.GetComponent<OTSprite>().spriteContainer = button.Add<OTContainer>(c => c.frames = new[] { "play", "play_on", "play_second" });
        Receiver receiver = button.Add<Receiver>();
        Host.Frame();

        // A press at this screen point lands on the button at the world origin; within one frame
        // it brings both OnTap and OnReleseSecond and shows the third frame.
        Host.SetPointer(320, 568, true);
        Host.Frame();
        Assert.Equal("tap second ", receiver.got);
        Assert.Equal("play_second", button.GetComponent<OTSprite>().frameName);
        Host.Frame();
        Assert.Equal("play_on", button.GetComponent<OTSprite>().frameName);

        // The pointer leaves: the button goes back to its frame and ignores the release.
        Host.SetPointer(600, 100, false);
        Host.Frames(2);
        Assert.Equal("play_second", button.GetComponent<OTSprite>().frameName);
        Assert.Equal("tap second ", receiver.got);

        Scenes.TapWorld(10, 10);
        Assert.Equal("tap second tap first ", receiver.got);
    }

    [Fact]
    public void ButtonsIgnorePressesWhileASmallPopupIsOpenOrTimeIsPaused()
    {
        Host.Reset();
        Scenes.Camera();
        Receiver receiver = LevelSelectScene.Button("play", 0, 0).Add<Receiver>();
        GameObject popup = Scenes.Make("popup", "smallPopup");
        Scenes.TapWorld(0, 0);
        Object.DestroyImmediate(popup);
        // Each tap is made while just one blocker holds: the popup is removed at once, time scale
        // is set back before the last tap, and there only the zero alpha remains.
        Time.timeScale = 0;
        Scenes.TapWorld(0, 0);
        Time.timeScale = 1;
        receiver.GetComponent<OTSprite>().alpha = 0;
        Scenes.TapWorld(0, 0);
        Assert.Equal(string.Empty, receiver.got);
    }
}
