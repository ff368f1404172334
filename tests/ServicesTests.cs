/*
 * Covers the settings buttons, the score server requests, the energy and ask-friend timers, the
 * GUI helpers and the device service scripts. Each test resets the host and builds only the
 * objects a script looks up. It then checks Score.Instance, PlayerPrefs, requests recorded by WWW
 * and the host's printed output. Destroying the Score object and reading Score.Instance again
 * shows which values outlive it.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using U3DXT.iOS.Multipeer;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void SettingsSwitchSoundSaveVolumesAndNotifications()
    {
        Host.Reset();
        GameObject settings = Scenes.Make("settings");
        settings.Add<soundButtonScript>();
        // Tapping the sound button turns sound off, after which the push sound plays nothing.
        settings.SendMessage("OnTap");
        Assert.False(Score.Instance.sound);
        Score.Instance.btnPush.Play();
        Assert.Empty(AudioSource.played);

        Score.Instance.musicVolume = 0.4f;
        GameObject slider = Scenes.Make("sliders");
        GameObject text = Scenes.Make("text");
        text.transform.parent = slider.transform;
        text.Add<TextMesh>();
        GameObject music = Scenes.Make("MusicSlider");
        music.transform.parent = slider.transform;
        // A volume of 0.4 puts the knob at 100 + 0.4 × (600 − 100) = 300 and the label at 40%. A
        // knob dragged to 900 is clamped to 600, which reads 100%.
        music.Add<volumeController>(v => { v.xMin = 100; v.xMax = 600; });
        Host.Frame();
        Assert.Equal(300f, music.transform.localPosition.x, 3);
        Assert.Equal("40%", text.GetComponent<TextMesh>().text);
        music.transform.localPosition = new Vector3(900, 0, 0);
        Host.Frame();
        Assert.Equal(600f, music.transform.localPosition.x);
        Assert.Equal("100%", text.GetComponent<TextMesh>().text);
        // Destroying the slider stores the final music volume, 1, in PlayerPrefs.
        Object.Destroy(music);
        Host.Frame();
        Assert.Equal(1f, PlayerPrefs.GetFloat("musicVolume", 0));

        GameObject notifications = Scenes.Make("notifications");
        notifications.Add<btnActivateNotifications>();
        // After the Score object is destroyed, Score.Instance still reports notifications 0 and
        // sound off, so both settings outlive it.
        notifications.SendMessage("OnTap");
        Object.DestroyImmediate(Score.Instance.gameObject);
        Assert.Equal(0, Score.Instance.noti);
        Assert.False(Score.Instance.sound);
    }

    /// <summary>
    /// Lower-case hex MD5 of the UTF-8 bytes, used to build the expected hash parameter.
    /// </summary>
    static string Md5(string s)
    {
        return string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));
    }

    [Fact]
    public void ScoreServerRequestsCarryEscapedValuesAndTheirHash()
    {
        Host.Reset();
        HSController hs = Scenes.Make("facebookBtn", "facebookBtn").Add<HSController>();
        Score.Instance._json["playerName"] = "Tom & Jerry";
        Score.Instance._json["currentLevel"].AsInt = 13;
        Score.Instance._json["level"]["12"]["resets"].AsInt = 2;
        Score.Instance._json["coins"].AsInt = 7;
        Score.Instance._json["candy"].AsInt = 3;
        const string key = "SECRET_KEY_PLACEHOLDER";

        // Both posts form-encode the name. Each ends with the MD5 of a digit string taken from the
        // sent values ("212" and "730") followed by the key, and the key never appears in a URL.
        hs.PostScores(12);
        hs.PostResourses();
        Score.Instance.ReloadFriendsScore();
        Assert.Equal(new[]
        {
            "http://scores.example/addscore.php?id=&score=13&location=1&resets=2&level=12&name=Tom+%26+Jerry&hash=" + Md5("212" + key),
            "http://scores.example/addscore.php?id=&coins=7&candies=3&name=Tom+%26+Jerry&timeEnergy=0&timeFriendsAsk=0&hash=" + Md5("730" + key),
            "http://scores.example/getscore.php?id="
        }, WWW.requests);
        Assert.DoesNotContain(WWW.requests, r => r.Contains(key));
        // One frame later the request completes and "post is ok" is printed.
        Host.Frame();
        Assert.Contains("post is ok", Host.printed);
    }

    [Fact]
    public void EnergyComesBackAStepAtATimeAndTheAskFriendWaitRunsDown()
    {
        Host.Reset();
        Score score = Score.Instance;
        score._json["energy"].AsInt = 1;
        // Starting at one energy with 2.5 restore steps left, one frame adds one energy. An
        // ask-friend wait of 61.5 seconds reads 1:01.
        score.timeToRestoreEnergy = 2.5f * score.timeToRestoreEnergyDefaultStep;
        score.timeToRestoreAskFriend = 61.5f;
        Host.Frame();
        Assert.Equal(2, score._json["energy"].AsInt);
        Assert.Equal("1:01", score.timeToAskFriend());
        // Timers at 0.01 expire in the next frame: energy fills to 5 and the ask-friend wait drops
        // to 0.
        score.timeToRestoreEnergy = 0.01f;
        score.timeToRestoreAskFriend = 0.01f;
        Host.Frame();
        Assert.Equal(5, score._json["energy"].AsInt);
        Assert.Equal(0f, score.timeToRestoreAskFriend);
        // The saved energy and wait are still reported after the Score object is replaced.
        score.saveOnDevice();
        Object.DestroyImmediate(score.gameObject);
        Assert.Equal(5, Score.Instance._json["energy"].AsInt);
        Assert.Equal("0:00", Score.Instance.timeToAskFriend());
    }

    class Menu : MonoBehaviour
    {
        public int clicks;
        void OnGUI() { if (MyGUI.Button(new Rect(100, 200, 200, 80), "btnPink")) clicks++; }
    }

    [Fact]
    public void MenuButtonsAnswerAClickAndLongLabelsWrap()
    {
        Host.Reset();
        Menu menu = Scenes.Make("menu").Add<Menu>();
        Host.Frame();
        Host.Click(new Rect(100, 200, 200, 80));
        // A tap outside the button's rect does not count, so clicks stays at 1.
        Host.Tap(10, 10);
        Assert.Equal(1, menu.clicks);

        GameObject label = Scenes.Make("label");
        // RichText inserts line breaks, each one following a space.
        label.Add<TextMesh>(t => t.text = "Collect all the stars in every level to open the gate");
        label.Add<RichText>();
        Host.Frame();
        Assert.Equal("Collect all the \nstars in \nevery level to \nopen the gate", label.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void DeviceAndServiceScriptsStartAndReport()
    {
        Host.Reset();
        Scenes.Camera();
        Scenes.Make("advertiser").Add<MultipeerAdvertiser>();
        Scenes.Make("browser").Add<MultipeerBrowser>(b => b.displayName = "Tom");
        GameObject gift = Scenes.Make("gift");
        gift.Add<BoxCollider>(b => b.size = new Vector3(50, 50, 1));
        gift.Add<testGiftiz>();
        Scenes.Make("fbUser").Add<testFBUserScript>();
        GameObject mover = Scenes.Make("mover");
        mover.Add<Rigidbody2D>(r => r.velocity = new Vector2(3, 4));
        mover.Add<test>();
        // After one tap, both multipeer objects have started with their display names and the
        // u3dxt-peer service type. The gift script has completed one Giftiz mission, the Facebook
        // user test has set the player name and the mover has printed its velocity.
        Scenes.TapWorld(0, 0);
        Assert.Equal(new[] { "advertiser " + Environment.MachineName + " u3dxt-peer", "browser Tom u3dxt-peer" }, MultipeerXT.started);
        Assert.Equal(1, GiftizBinding.missions);
        Assert.Equal("TestPlayer", (string)Score.Json["playerName"]);
        Assert.Contains("(3.0, 4.0)", Host.printed);

        Player player = new Player();
        Texture picture = new Texture();
        // setProfilePic keeps the very texture object it is given.
        player.setProfilePic(picture);
        Assert.Same(picture, player.ProfilePic);
    }
}
