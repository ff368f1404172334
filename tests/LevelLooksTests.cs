/*
 * Checks the look and motion that level scripts give objects. Each test builds a small hierarchy
 * by hand, adds the script under test, runs frames through Host and reads back transforms, sprite
 * frames, played animations, sounds or Score data. Tests that start from Scenes.Level make no
 * Host.Reset call; the others reset first. Child and Body are the shared builders: Child places
 * one named object under a parent, and Body makes the rigid body and nested sprite that the
 * character tests animate.
 */
using UnityEngine;
using Xunit;

public class LevelLooksTests
{
    /// <summary>
    /// The parent is set before localPosition because the parent setter keeps the world position;
    /// assigning the local x afterwards gives exactly x along the parent's axis.
    /// </summary>
    static GameObject Child(GameObject parent, string name, string tag = null, float x = 0)
    {
        GameObject child = Scenes.Make(name, tag);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, 0, 0);
        return child;
    }

    [Fact]
    public void StarsLeaveAfterTooManyResets()
    {
        Scenes.Level(7);
        // There are three reloads, for load 2, 3 and 4, each followed by a frame and a fresh
        // mainClass; the count of 4 checked next shows one more reset was already on record from
        // the first load.
        for (int load = 2; load <= 4; load++)
        {
            Application.LoadLevel(7);
            Host.Frame();
            Scenes.Make("PrefabLevel").Add<mainClass>();
        }
        Assert.Equal(4, Score.Instance._json["level"]["7"]["resets"].AsInt);
        // At four resets the star numbered 2 stays and the one numbered 3 is gone after two
        // frames.
        Scenes.Make("star2").Add<starScript>(s => s.numberOfStar = 2);
        Scenes.Make("star3").Add<starScript>(s => s.numberOfStar = 3);
        Host.Frames(2);
        Assert.NotNull(GameObject.Find("star2"));
        Assert.Null(GameObject.Find("star3"));
    }

    [Fact]
    public void SizeSetsTheScaleAndStaticBallsGetTheirBottom()
    {
        Host.Reset();
        GameObject ball = Scenes.Make("ball");
        ball.Add<Rigidbody2D>();
        Child(ball, "GameObject");
        ball.Add<sizeOfBall>(s => { s.size = 3; s.isStatic = true; });
        Host.Frame();
        Assert.Equal(1.4f, ball.transform.localScale.x, 4);
        Assert.True(ball.rigidbody2D.isKinematic);
        // Index 1 is used because the child made by Child sits at 0, so the bottom the script adds
        // comes after it.
        Transform bottom = ball.transform.GetChild(1);
        Assert.Equal("staticBallBottom", bottom.tag);
        Assert.Equal(-90, bottom.GetComponent<OTSprite>().depth);
        Assert.Equal(43f, bottom.localScale.x);
    }

    [Fact]
    public void AnImpactSquashesTheBodyKeepingItsAreaThenRestoresIt()
    {
        Host.Reset();
        GameObject ball = Scenes.Make("ball");
        ball.Add<ballsDeformation>();
        GameObject body = Child(ball, "GameObject");
        body.transform.localScale = new Vector3(40, 40, 1);
        GameObject wall = Scenes.Make("wall");
        wall.Add<Rigidbody2D>(r => r.isKinematic = true);
        Scenes.Collide(ball, wall, 0, 100);
        Host.Frames(3);
        Vector3 squashed = body.transform.localScale;
        Assert.NotEqual(40f, squashed.y, 2);
        // The area is kept: 40 × 40 = 1600, so if y is squashed to 32, x must grow to 50.
        Assert.Equal(1600f, squashed.x * squashed.y, 1);
        Host.Frames(8);
        Assert.Equal(new Vector3(40, 40, 1), body.transform.localScale);
    }

    [Fact]
    public void ShadowsFollowNearTheFloorAndTheWalls()
    {
        Host.Reset();
        GameObject ball = Scenes.Make("ball", null, 0, 40);
        ball.Add<ballShadow>();
        Host.Frame();
        GameObject shadow = GameObject.Find("Shadow(Clone)");
        // Both shadows sit 18 units off the ball: below it at y 22 for a ball at y 40, and left of
        // it at x -148 for a ball at x -130, where the second one is also turned 90 degrees for
        // the wall.
        Assert.Equal(new Vector3(0, 22, -10), shadow.transform.position);
        Assert.Equal(1.04f, shadow.transform.localScale.x, 3);
        ball.transform.position = new Vector3(-130, 100, 0);
        Host.Frames(2);
        Assert.Null(shadow ? shadow : null);
        GameObject side = GameObject.Find("Shadow(Clone)");
        Assert.Equal(new Vector3(-148, 100, -10), side.transform.position);
        Assert.Equal(90f, side.transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void DisplayBallsAndSpinnersStayPut()
    {
        Host.Reset();
        GameObject shown = Scenes.Make("shown", null, 30, 40);
        shown.Add<ballAsButton>(b => b.type = ballAsButton.typeOfBall.strongBall);
        Host.Frame();
        GameObject copy = GameObject.Find("StrongBall(Clone)");
        // The copy that stands for the chosen ball type is a trigger with a kinematic body, placed
        // at the display ball's x and y and at z -50.
        Assert.True(copy.collider2D.isTrigger && copy.rigidbody2D.isKinematic);
        Assert.Equal(new Vector3(30, 40, -50), copy.transform.position);

        GameObject spinner = Scenes.Make("spinner", null, 10, 10);
        spinner.Add<Rigidbody2D>();
        Child(spinner, "ball");
        Child(spinner, "bottom", "staticBallBottom");
        GameObject feet = Child(spinner, "feet");
        ballAsButton button = spinner.Add<ballAsButton>(b => { b.type = ballAsButton.typeOfBall.none; b.rotationSpeed = 6; });
        feet.Add<testCollider>();
        // The move to (50, 50) is undone by the next frame: the assert expects the start point
        // (10, 10).
        spinner.transform.position = new Vector3(50, 50, 0);
        Host.Frame();
        Assert.Equal(70f, spinner.rigidbody2D.angularVelocity, 3);
        Assert.Equal(new Vector3(10, 10, 0), spinner.transform.position);

        GameObject block = Scenes.Make("block");
        block.Add<Rigidbody2D>(r => r.isKinematic = true);
        // A stay contact with a kinematic block is sent straight to the feet object; after one
        // frame the spin is 0, and one frame later isOnObsticle is false again with no new contact
        // sent.
        feet.SendMessage("OnCollisionStay2D", new Collision2D { gameObject = block });
        Host.Frame();
        Assert.Equal(0f, spinner.rigidbody2D.angularVelocity);
        Host.Frame();
        Assert.False(button.isOnObsticle);
    }

    [Fact]
    public void MovingShelvesLoseTheirBottomAndSwingTowardTheirFinish()
    {
        Host.Reset();
        GameObject shelf = Scenes.Make("shelf");
        shelf.Add<Rigidbody2D>();
        Child(shelf, "first");
        Child(shelf, "bottom", "staticBallBottom");
        shelf.Add<shelfTransition>(s => { s.xFinish = 200; s.yFinish = 100; });
        Host.Frames(2);
        // Two children were made, and only one is left after two frames.
        Assert.Equal(1, shelf.transform.childCount);
        Vector2 v = shelf.rigidbody2D.velocity;
        Assert.True(v.x > 0 && v.y > 0);
        // The velocity ratio 2 matches xFinish over yFinish, 200 / 100.
        Assert.Equal(2f, v.x / v.y, 3);
        Host.Frames(48);
        // The precision of 0 compares whole numbers, so the x velocity per frame only needs to
        // round to 200 after the fifty frames.
        Assert.Equal(200f, shelf.rigidbody2D.velocity.x * Time.deltaTime, 0);
    }

    static GameObject Body(string name, out OTAnimatingSprite sprite)
    {
        GameObject body = Scenes.Make(name);
        body.Add<Rigidbody2D>();
        body.Add<ballCollision>();
        Child(body, "persBottom");
        // The sprite sits two levels down, body, then holder, then sprite; the out parameter hands
        // back its OTAnimatingSprite so tests can read its frames and played list.
        sprite = Child(Child(body, "holder"), "sprite").Add<OTAnimatingSprite>();
        return body;
    }

    [Fact]
    public void TheCharacterAnimationFollowsTheBody()
    {
        Scenes.Level(5);
        GameObject body = Body("PersRed", out OTAnimatingSprite sprite);
        sprite.gameObject.Add<persAnimation>();
        Host.Frames(2);
        body.rigidbody2D.angularVelocity = 5;
        Host.Frames(2);
        body.rigidbody2D.angularVelocity = 0;
        Host.Frames(3);
        // Two idle frames give stand1 twice; the spin of 5 gives preRolling then rolling, and
        // stopping gives the backward clip played once.
        Assert.Equal(new[] { "stand1", "stand1", "preRolling", "rolling", "preRolling once backward" }, sprite.played);
        body.GetComponent<ballCollision>().anotherBody = ballCollision.collideWith.spike;
        Host.Frames(3);
        Assert.Equal("pain", sprite.played[5]);
        Assert.Equal(ballCollision.collideWith.nothing, body.GetComponent<ballCollision>().anotherBody);
        ContactPoint2D floor = new ContactPoint2D { collider = Scenes.Make("floor").Add<Collider2D>() };
        ContactPoint2D border = new ContactPoint2D { collider = Scenes.Make("BorderLeft").Add<Collider2D>() };
        // Two contacts are sent, floor and BorderLeft, but nColl ends at 1, so only one of them is
        // counted.
        body.SendMessage("OnCollisionStay2D", new Collision2D { contacts = new[] { floor, border } });
        Assert.Equal(1, body.GetComponent<ballCollision>().nColl);
    }

    [Fact]
    public void TheNewCharacterAnimationRollsByAngleAndStandsUpAgain()
    {
        Scenes.Level(5);
        GameObject body = Body("PersBlue", out OTAnimatingSprite sprite);
        sprite.gameObject.Add<persAnimationNew>();
        Host.Frames(2);
        body.rigidbody2D.velocity = new Vector2(30, 0);
        body.transform.rotation = Quaternion.Euler(0, 0, 90);
        // With a quarter turn and velocity (30, 0), four frames bring the sprite to the frame
        // ending 00024.
        Host.Frames(4);
        Assert.Equal("AnimationCharacters_InsideBalls_00024", sprite.frameName);
        body.rigidbody2D.velocity = Vector2.zero;
        body.transform.rotation = Quaternion.identity;
        Host.Frames(20);
        Assert.Equal(new[] { "stand1", "stand1", "preRolling", "rolling" }, sprite.played.GetRange(0, 4));
        Assert.Contains("preRolling backward", sprite.played);
    }

    [Fact]
    public void TheWaitScreenLoadsTheLevelOnceOrSceneZeroForALockedLocation()
    {
        Scenes.Level(2);
        GameObject second = Scenes.Make("waitScreen2", "waitScreen");
        second.Add<Animation>();
        second.Add<waitScreen>();
        Host.Frame();
        // A second object tagged waitScreen removes itself within one frame; the first one, found
        // next by tag, does the loading.
        Assert.Null(GameObject.Find("waitScreen2"));

        waitScreen wait = Scenes.Find("waitScreen").GetComponent<waitScreen>();
        wait.AppearWithDelay(5, 0.1f);
        // Appear(6) right after the delayed call for 5 wins: level 6 is loaded, and the delayed
        // load of 5 never prints.
        wait.Appear(6);
        Host.Frames(25);
        Assert.Equal(6, Application.loadedLevel);
        Assert.Equal(new[] { "appear", "disappear" }, wait.animation.played);

        wait.Appear(11);
        Host.Frames(25);
        // Appear(11) ends in scene 0 rather than 11.
        Assert.Equal(0, Application.loadedLevel);
        Assert.DoesNotContain("Loaded level 5", Host.printed);
    }

    [Fact]
    public void TutorialsBlockTapsPopTheirBallsAndCloseOnAClick()
    {
        Host.Reset();
        Scenes.Camera();
        GameObject tutorial = Scenes.Make("tutorial");
        tutorial.Add<BoxCollider>(b => b.size = new Vector3(300, 300, 1));
        Child(tutorial, "blue", null, 19.5f).Add<OTSprite>();
        Child(tutorial, "green", null, -135).Add<OTSprite>();
        tutorial.Add<tutor>();
        tutorial.Add<tutorSpike>();
        Host.Frame();
        // While the tutorial is open, Score.Instance.isTap is false; the tap at the end closes the
        // tutorial and sets it back to true.
        Assert.False(Score.Instance.isTap);
        Assert.Equal(24, tutorial.transform.FindChild("blue").GetComponent<OTSprite>().frameIndex);
        Assert.Equal(72, tutorial.transform.FindChild("green").GetComponent<OTSprite>().frameIndex);

        tutorial.SendMessage("lop");
        Assert.Equal(0f, tutorial.transform.FindChild("green").GetComponent<OTSprite>().alpha);
        // The pop copy appears at the green ball's x, -135, with z -130 in front of the tutorial.
        Assert.Equal(new Vector3(-135, 0, -130), GameObject.Find("Lop3(Clone)").transform.position);
        Assert.Equal(new[] { "ouch_high_1" }, AudioSource.played);

        Scenes.TapWorld(0, 0);
        Assert.Null(GameObject.Find("tutorial"));
        Assert.True(Score.Instance.isTap);
    }

    [Fact]
    public void TheSideJumpTutorialPopsItsFutureBounceBall()
    {
        Host.Reset();
        GameObject tutorial = Scenes.Make("tutorial");
        Child(tutorial, "futureBounce", null, 40).Add<OTSprite>();
        tutorial.Add<tutorSideJump>();
        Host.Frame();
        tutorial.SendMessage("lopFutureBounce");
        Assert.Equal(9, tutorial.transform.FindChild("futureBounce").GetComponent<OTSprite>().frameIndex);
        Assert.Equal(new[] { "PopBubble2" }, AudioSource.played);
        // The pop copy's first child emits 20 particles for this burst.
        Assert.Equal(20, GameObject.Find("Lop3(Clone)").transform.GetChild(0).particleEmitter.emitted);
    }

    [Fact]
    public void BirdAndSunFollowTheirPathsAndLoop()
    {
        Host.Reset();
        Scenes.Make("birdPath").Add<iTweenPath>(p => { p.pathName = "birdPath1"; p.nodes.AddRange(new[] { new Vector3(0, 0), new Vector3(100, 0), new Vector3(100, 100) }); });
        Scenes.Make("sunPath").Add<iTweenPath>(p => { p.pathName = "sunPath1"; p.nodes.AddRange(new[] { new Vector3(0, 300), new Vector3(200, 300) }); });
        GameObject bird = Scenes.Make("bird");
        bird.Add<birdScript>();
        GameObject sun = Scenes.Make("sun");
        sun.Add<sunScript>();
        Host.Frames(876);
        // (100, 50) lies 150 of the bird path's 200 units along, and (70, 300) lies 70 of the sun
        // path's 200.
        Assert.True(Vector3.Distance(new Vector3(100, 50), bird.transform.position) < 0.5f);
        Assert.True(Vector3.Distance(new Vector3(70, 300), sun.transform.position) < 0.5f);
        Host.Frames(1750);
        // After 1750 more frames the bird is back at the same point, so its loop length fits a
        // whole number of times into 1750 frames.
        Assert.True(Vector3.Distance(new Vector3(100, 50), bird.transform.position) < 0.5f);
    }

    [Fact]
    public void SoundLopPlaysItsClip()
    {
        Host.Reset();
        GameObject lop = Scenes.Make("lop");
        lop.Add<AudioSource>();
        // Resources.Load gives a placeholder clip named after the last part of the path, boom, and
        // that name is what AudioSource.played records.
        lop.Add<soundLop>(s => s.audioClipLop = (AudioClip)Resources.Load("Sounds/boom", typeof(AudioClip))).play();
        Assert.Equal(new[] { "boom" }, AudioSource.played);
    }
}
