/*
 * Exercises in-level gameplay scripts by building, through Scenes, the objects they look up by
 * name and tag, then feeding them taps and synthetic 2D collisions. Scenes.Level resets the host,
 * loads the level index and adds PrefabLevel, LevelSettings with three star slots, the wait screen
 * and the score controller. Scenes.Collide sends OnCollisionEnter2D with a chosen relative
 * velocity and contact normal. Results are read from positions and velocities, the isWin and
 * isLose flags on mainClass, played sounds and animations, and the "Loaded level" lines the host
 * prints.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// A 40-unit box collider makes the ball hit by taps. The known velocity (3,4,0) lets a
    /// replacement ball be checked for carrying it over.
    /// </summary>
    static GameObject Ball(string name, string tag, float x, float y, float scale = 1)
    {
        GameObject ball = Scenes.Make(name, tag, x, y);
        ball.transform.localScale = new Vector3(scale, scale, scale);
        ball.Add<BoxCollider>(b => b.size = new Vector3(40, 40, 40));
        ball.Add<Rigidbody>(r => r.velocity = new Vector3(3, 4, 0));
        return ball;
    }

    [Fact]
    public void TapsChangeAndPopBallsAndCountDown()
    {
        Scenes.Level(3);
        Scenes.Camera();
        GameObject text = Scenes.Make("tapText", "tapText");
        text.Add<GUIText>();
        GameObject lop = (GameObject)Resources.Load("otherPrefabs/Lop3", typeof(GameObject));
        // All four pop effects use the same Lop3 prefab, so any pop can be found as Lop3(Clone).
        Scenes.Make("level").Add<tapOnScreen>(t =>
        {
            t.BaseBall = (GameObject)Resources.Load("gamePrefabs/BaseBall", typeof(GameObject));
            t.BounceBall = (GameObject)Resources.Load("gamePrefabs/BounceBall", typeof(GameObject));
            t.Lop1 = t.Lop2 = t.Lop3 = t.Lop4 = lop;
        });
        Ball("strong", "strongBall", 0, 0);
        Ball("future", "futureBounceBall", 100, 0);
        Ball("base", "baseBall", -100, 0, 1.3f);
        Ball("strong2", "strongBall", 200, 0);

        // Each tap lowers the count by one. Tapping a strongBall removes it and creates a baseBall
        // with the same velocity.
        Scenes.TapWorld(0, 0);
        Assert.Equal("Taps 4", text.guiText.text);
        Assert.Null(GameObject.Find("strong"));
        Assert.Equal(new Vector3(3, 4, 0), GameObject.FindGameObjectsWithTag("baseBall").Last().rigidbody.velocity);

        // A tapped futureBounceBall becomes a bounceBall. Tapping the scaled baseBall pops it and
        // leaves a Lop3 effect at its position.
        Scenes.TapWorld(100, 0);
        Assert.NotNull(GameObject.FindWithTag("bounceBall"));
        Scenes.TapWorld(-100, 0);
        Assert.Equal("Taps 2", text.guiText.text);
        Assert.Equal(new Vector3(-100, 0, 0), GameObject.Find("Lop3(Clone)").transform.position);

        // Once the taps run out the text reads Loser. A remaining baseBall that hits a spike is
        // gone after one frame.
        Scenes.TapWorld(0, 0);
        Scenes.TapWorld(200, 0);
        Assert.Equal("Loser", text.guiText.text);
        Scenes.Collide(GameObject.FindWithTag("baseBall"), Scenes.Make("spike", "spike"), 0, 10);
        Host.Frame();
        Assert.Empty(GameObject.FindGameObjectsWithTag("baseBall"));

        // The Restart and Levels GUI buttons load levels 3 and 0. The camera and level objects are
        // made again after each load before the next step.
        Host.Click(Host.Shown.First(d => d.text == "Restart").rect);
        Assert.Equal("Loaded level 3", Host.printed.Last());
        Scenes.Camera();
        Scenes.Make("level").Add<tapOnScreen>();
        Host.Frame();
        Host.Click(Host.Shown.First(d => d.text == "Levels").rect);
        Assert.Equal("Loaded level 0", Host.printed.Last());
        Scenes.Camera();
        Scenes.Make("tapText", "tapText").Add<GUIText>();
        Scenes.Make("level").Add<tapOnScreen>();
        // Tapping a WinPad also loads level 0, which makes two loads of level 0 in total.
        Scenes.Make("WinPad", "winPad").Add<BoxCollider>(b => b.size = new Vector3(100, 100, 1));
        Scenes.TapWorld(0, 0);
        Assert.Equal("Loaded level 0", Host.printed.Last());
        Assert.Equal(2, Host.printed.Count(p => p == "Loaded level 0"));
    }

    [Fact]
    public void ResetButtonsReloadThroughTheWaitScreenAndRefillNextLoadsTheNextLevel()
    {
        Scenes.Level(5);
        Scenes.Camera();
        foreach (string name in new[] { "WinPad", "nextLevel", "levelSelectBtnWin" }) Scenes.Make(name);
        // Tapping resetBtnWin removes the win pad and itself, plays the wait screen's appear
        // animation and reloads level 5 after 20 frames.
        LevelSelectScene.Button("resetBtnWin", 0, 0).Add<resetButtonScript>();
        Scenes.TapWorld(0, 0);
        Assert.Null(GameObject.Find("WinPad"));
        Assert.Null(GameObject.Find("resetBtnWin"));
        Assert.Equal(new[] { "appear" }, Scenes.Find("waitScreen").GetComponent<Animation>().played);
        Host.Frames(20);
        Assert.Equal(new[] { "Loaded level 5" }, Host.printed);

        Scenes.Camera();
        // btnRefillNext uses the same script but loads the next level, 6.
        LevelSelectScene.Button("btnRefillNext", 0, 0).Add<resetButtonScript>();
        Scenes.TapWorld(0, 0);
        Assert.Equal(6, Application.loadedLevel);
    }

    /// <summary>
    /// Characters are tagged pers and carry a Rigidbody2D and ballCollision, the script that reacts
    /// to their collisions.
    /// </summary>
    static GameObject Character(string name, float x = 0, float y = 100)
    {
        GameObject pers = Scenes.Make(name, "pers", x, y);
        pers.Add<Rigidbody2D>();
        pers.Add<ballCollision>();
        return pers;
    }

    [Fact]
    public void SpikesPopBallsAndCharactersAndTheLostLevelReloadsOnce()
    {
        Scenes.Level(4);
        GameObject spike = Scenes.Make("spike", "spike");
        GameObject ball = Scenes.Make("ball", "baseBall", 10, 20);
        ball.Add<ballCollision>();
        // A ball meeting a spike at speed 70 pops. The fall sound and PopBubble2 play, and a Lop3
        // effect appears at the ball's x and y with z -130 and emits 20 particles.
        Scenes.Collide(ball, spike, 0, 70);
        Host.Frame();
        Assert.Null(GameObject.Find("ball"));
        GameObject lop = GameObject.Find("Lop3(Clone)");
        Assert.Equal(new Vector3(10, 20, -130), lop.transform.position);
        Assert.Equal(20, lop.transform.GetChild(0).particleEmitter.emitted);
        Assert.Equal(new[] { "fall", "PopBubble2" }, AudioSource.played);

        // Both characters hitting spikes lose the level with a laugh and no ouch. The reload
        // happens only once, even though two characters died.
        Scenes.Collide(Character("PersRed"), spike, 0, 10);
        Scenes.Collide(Character("PersBlue"), spike, 0, 10);
        Assert.True(Scenes.Find("PrefabLevel").GetComponent<mainClass>().isLose);
        Assert.Contains("laugh_low", AudioSource.played);
        Assert.DoesNotContain("ouch_low_2", AudioSource.played);
        Host.Frames(60);
        Assert.Single(Host.printed, p => p == "Loaded level 4");
    }

    [Fact]
    public void LandingSpeedPicksTheFallSound()
    {
        Scenes.Level(4);
        GameObject ball = Scenes.Make("ball", "baseBall");
        ball.Add<ballCollision>();
        GameObject floor = Scenes.Make("floor");
        // Two landings, at speeds 60 and 45, produce only one sound, fallSmall.
        Scenes.Collide(ball, floor, 0, 60);
        Scenes.Collide(ball, floor, 0, 45);
        Assert.Equal(new[] { "fallSmall" }, AudioSource.played);
    }

    [Fact]
    public void AFutureBounceBallOnASpikeBecomesABounceBallOnce()
    {
        Scenes.Level(4);
        GameObject spike = Scenes.Make("spike", "spike");
        GameObject ball = Scenes.Make("future", "futureBounceBall");
        ball.Add<ballCollision>();
        // On a spike a futureBounceBall gains bounceBallScript and is retagged baseBall.
        Scenes.Collide(ball, spike, 0, 10);
        Host.Frame();
        Assert.NotNull(ball.GetComponent<bounceBallScript>());
        Assert.Equal("baseBall", ball.tag);

        GameObject pers = Character("PersBlue");
        // Hitting a character with normal (0,1) then throws it at y speed -273.
        Scenes.Collide(ball, pers, 0, 10, 0, 1);
        Assert.Equal(new Vector2(0, -273).y, pers.rigidbody2D.velocity.y, 3);
    }

    [Fact]
    public void PresentsAreTakenAndSpringsThrowAlongTheirTilt()
    {
        Scenes.Level(4);
        GameObject pers = Character("PersRed");
        GameObject present = Scenes.Make("present", "present");
        // Entering a present trigger removes the present and records it as the last body met.
        pers.SendMessage("OnTriggerEnter2D", present.Add<Collider2D>());
        Host.Frame();
        Assert.Null(GameObject.Find("present"));
        Assert.Equal(ballCollision.collideWith.present, pers.GetComponent<ballCollision>().anotherBody);

        GameObject holder = Scenes.Make("holder");
        // The spring's parent is tilted 30 degrees. Entering the trigger first cuts the vertical
        // speed from -80 to -30.
        holder.transform.rotation = Quaternion.Euler(0, 0, 30);
        GameObject spring = Scenes.Make("spring");
        spring.transform.parent = holder.transform;
        spring.Add<springPlatformScript>();
        GameObject trigger = Scenes.Make("trigger", "springPlatformTriger");
        trigger.transform.parent = spring.transform;
        pers.rigidbody2D.velocity = new Vector2(5, -80);
        pers.SendMessage("OnTriggerEnter2D", trigger.Add<Collider2D>());
        Assert.Equal(new Vector2(5, -30).y, pers.rigidbody2D.velocity.y);
        Host.Frames(12);
        // After 12 frames the throw adds 360 along the tilt: -180 on x (360 × sin 30°) and 311.769
        // on y (360 × cos 30°).
        Assert.Equal(5 - 180f, pers.rigidbody2D.velocity.x, 2);
        Assert.Equal(-30 + 311.769f, pers.rigidbody2D.velocity.y, 2);
        Assert.Contains("jumpSound", AudioSource.played);
    }

    [Fact]
    public void ABounceBallThrowsACharacterAtAFixedSpeedAndASpikeSquashesIt()
    {
        Scenes.Level(4);
        GameObject bounce = Scenes.Make("bounce", "bounceBall");
        bounce.Add<Rigidbody2D>();
        bounce.Add<sizeOfBall>();
        bounce.Add<bounceBallScript>();
        GameObject pers = Character("PersBlue");
        pers.rigidbody2D.angularVelocity = 90;
        // With contact normal (0.6, 0.8) the character is thrown at a fixed speed of 273 against
        // the normal, so x is -0.6 × 273 = -163.8. Its spin is also stopped.
        Scenes.Collide(bounce, pers, 0, 0, 0.6f, 0.8f);
        Assert.Equal(273f, pers.rigidbody2D.velocity.magnitude, 3);
        Assert.Equal(-163.8f, pers.rigidbody2D.velocity.x, 3);
        Assert.Equal(0f, pers.rigidbody2D.angularVelocity);
        Assert.Equal(new[] { "jump_low" }, AudioSource.played);

        Host.Frame();
        // On a spike the bounce ball squashes to scale 0.88 and is back at 1 within 12 frames.
        Scenes.Collide(bounce, Scenes.Make("spike", "spike"), 0, 10);
        Assert.Equal(0.88f, bounce.transform.localScale.x, 3);
        Host.Frames(12);
        Assert.Equal(1f, bounce.transform.localScale.x, 3);
    }

    /// <summary>The two characters, their win effects and the win animation of a level.</summary>
    static void WinScene()
    {
        GameObject blue = Character("PersBlue", 20, 100);
        blue.Add<BallTaps>();
        Character("PersRed", -20, 100);
        foreach (string name in new[] { "PersRedWin", "PersBlueWin" })
        {
            // The win effects start below the view at y -400 and preWin above it at y 600, so
            // their later moves can be checked.
            GameObject effect = Scenes.Make(name, null, 0, -400);
            effect.Add<BallTaps>();
            Scenes.Make("GameObject").transform.parent = effect.transform;
        }
        Scenes.Make("preWin", null, 0, 600);
        Scenes.Make("WinAnimation").Add<OTAnimatingSprite>();
        Host.Frame();
    }

    [Fact]
    public void NoWinAfterTheLevelIsLost()
    {
        Scenes.Level(12);
        WinScene();
        // With isLose already set, the characters meeting does not win, nothing is removed and no
        // score is posted.
        Scenes.Find("PrefabLevel").GetComponent<mainClass>().isLose = true;
        Scenes.Collide(Scenes.Find("PersBlue"), Scenes.Find("PersRed"), 0, 10);
        Host.Frames(60);
        Assert.False(Scenes.Find("PrefabLevel").GetComponent<mainClass>().isWin);
        Assert.NotNull(GameObject.Find("PersBlue"));
        Assert.Empty(WWW.requests);
    }

    [Fact]
    public void TheCharactersMeetingWinsTheLevelWithItsStars()
    {
        Scenes.Level(12);
        Score.Instance._json["currentLevel"].AsInt = 12;
        WinScene();
        // A ball holding two stars is popped on a spike. After 110 frames a star sits at the first
        // star slot (-50,200) with z -200, and LevelSettings counts 2 collected.
        GameObject ball = Scenes.Make("starBall", "baseBall");
        ball.Add<ballCollision>();
        ball.Add<StarsInBall>(s => s.nStars = 2);
        Scenes.Collide(ball, Scenes.Make("spike", "spike"), 0, 10);
        Host.Frames(110);
        Assert.True(Vector3.Distance(new Vector3(-50, 200, -200), GameObject.Find("Star(Clone)").transform.position) < 0.5f);
        Assert.Equal(2, Scenes.Find("LevelSettings").GetComponent<levelSettings>().numberOfCollectedStar);

        // The characters meeting wins the level. Its stars are stored as 2, the current level
        // moves from 12 to 13, the result is posted and both happy sounds play.
        Scenes.Collide(Scenes.Find("PersBlue"), Scenes.Find("PersRed"), 0, 10);
        Assert.True(Scenes.Find("PrefabLevel").GetComponent<mainClass>().isWin);
        Assert.Equal(2, Score.Instance._jsonInternal["level"]["12"]["stars"].AsInt);
        Assert.Equal(13, Score.Instance._json["currentLevel"].AsInt);
        Assert.Contains("level=12", WWW.requests.Last());
        string[] playing = Score.Instance.gameObject.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).ToArray();
        Assert.Contains("happy_high", playing);
        Assert.Contains("happy_low", playing);

        // After 60 more frames the characters and win effects are gone. The win animation has been
        // placed at (0,200,-680) and played twice, and preWin has moved to (0,250,-300).
        Host.Frames(60);
        Assert.Null(GameObject.Find("PersBlue"));
        Assert.Null(GameObject.Find("PersBlueWin1"));
        Assert.Equal(new Vector3(0, 200, -680), Scenes.Find("WinAnimation").transform.position);
        Assert.Equal(new[] { "frames 0-0", "frames 0-0" }, Scenes.Find("WinAnimation").GetComponent<OTAnimatingSprite>().played);
        Assert.Equal(new Vector3(0, 250, -300), Scenes.Find("preWin").transform.position);
    }
}
