/*
 * Drives the level-select scene from end to end through the test host. Open seeds Score.Instance
 * with the current level, the opened locations and a pending popup name, and sets the screen
 * width. It then installs LevelSelectScene.Build as the scene builder and loads level 0. Each test
 * taps buttons, clicks drawn GUI rects or confirms popups, and advances frames so that animations
 * and OnGUI run. It then checks scene objects, the Score JSON, saved PlayerPrefs, and the requests
 * recorded by the WWW, FB, Store and analytics stubs. Score.Instance carries state from step to
 * step, so the order of taps and frames within a test matters.
 */
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
    static void Open(int currentLevel, int locationsOpened, string pendingPopup = "", int width = 640)
    {
        Host.Reset();
        // Only the width varies. Layout checks depend on it, such as the shelf position at 640
        // versus 768 and the 640 scroll after opening a location.
        Screen.SetResolution(width, 1024, true);
        // A non-empty name makes the scene show that popup when it opens. The empty default means
        // no popup.
        Score.Instance.smallPopup = pendingPopup;
        Score.Instance._json["currentLevel"].AsInt = currentLevel;
        Score.Instance._json["locationsOpened"].AsInt = locationsOpened;
        // The builder ignores the requested index, so every LoadLevel in these tests builds the
        // level-select objects.
        Host.sceneBuilder = level => LevelSelectScene.Build();
        Application.LoadLevel(0);
        // Two frames let the freshly loaded scene run its start-up work before anything is
        // inspected.
        Host.Frames(2);
    }

    /// <summary>
    /// Reads the number printed on the current location's gate. It is empty on the first location.
    /// </summary>
    static string Gate() { return GameObject.Find("GateText").GetComponent<TextMesh>().text; }
    /// <summary>
    /// Sprite alpha shows whether the prev and next arrows are hidden (0) or visible (1).
    /// </summary>
    static float Alpha(string name) { return GameObject.Find(name).GetComponent<OTSprite>().alpha; }
    /// <summary>
    /// Texts and Buttons read the GUI items the host recorded as shown, in drawing order, so index
    /// 0 is the first drawn button.
    /// </summary>
    static string[] Texts() { return Host.Shown.Select(d => d.text).ToArray(); }
    static GUI.Drawn[] Buttons() { return Host.Shown.Where(d => d.kind == "Button").ToArray(); }

    [Fact]
    public void TheLevelSelectOpensAtTheCurrentLevelsLocationAndShowsAPendingPopupOnce()
    {
        // Level 23 with two locations opened scrolls to Location3. Its gate shows 3 and uses the
        // open frame, and closingLevels sits at depth -23 instead of the 200 seen on the first and
        // last locations.
        Open(23, 2, "PopNewLocationOpened");
        Assert.Equal("Location3", GameObject.Find("Locations").transform.GetChild(0).name);
        Assert.Equal(-745.3142f, GameObject.Find("Locations").transform.localPosition.x, 3);
        Assert.Equal("3", Gate());
        Assert.Equal("gateOpened", GameObject.Find("gate").GetComponent<OTSprite>().frameName);
        Assert.Equal(-23, GameObject.Find("closingLevels").GetComponent<OTSprite>().depth);
        Assert.Equal(1f, Alpha("prevLocation"));
        Assert.Equal(1f, Alpha("nextLocation"));
        // Opening also asks the score server for friends' scores.
        Assert.Contains("http://scores.example/getscore.php?id=", WWW.requests);

        // The pending PopNewLocationOpened popup appears and grants 5 candy, and the grant is
        // already saved in the PlayerPrefs json string.
        GameObject popup = GameObject.FindWithTag("popup");
        Assert.Equal(-155f, popup.transform.position.z);
        Assert.Equal(5, Score.Instance._json["candy"].AsInt);
        Assert.Contains("\"candy\":5", PlayerPrefs.GetString("json", string.Empty));

        // Reloading shows no popup and adds no candy, so the first opening consumed the pending
        // name.
        Application.LoadLevel(0);
        Host.Frames(2);
        Assert.Empty(GameObject.FindGameObjectsWithTag("popup"));
        Assert.Equal(5, Score.Instance._json["candy"].AsInt);
    }

    [Fact]
    public void TheFirstAndLastLocationsShowTheirOwnGateAndLevels()
    {
        // On the first location the gate uses the welcome frame with no number, and the shelf sits
        // at y 420 for width 640.
        Open(1, 1);
        Assert.Equal(new Vector3(0, 420, 0), GameObject.Find("shelf").transform.localPosition);
        Assert.Equal(string.Empty, Gate());
        Assert.Equal("gateWellcome", GameObject.Find("gate").GetComponent<OTSprite>().frameName);
        Assert.Equal(200, GameObject.Find("closingLevels").GetComponent<OTSprite>().depth);
        // On the last location (level 95, nine locations, width 768) the next arrow is hidden and
        // MoreLevels comes forward to depth 1.
        Open(95, 9, width: 768);
        Assert.Equal(new Vector3(0, 452, -5.51f), GameObject.Find("shelf").transform.localPosition);
        Assert.Equal(0f, Alpha("nextLocation"));
        Assert.Equal(200f, GameObject.Find("Levels").transform.position.z);
        Assert.Equal(1, GameObject.Find("MoreLevels").GetComponent<OTSprite>().depth);
        Assert.Equal(200, GameObject.Find("closingLevels").GetComponent<OTSprite>().depth);
    }

    [Fact]
    public void NextAndPrevMoveBetweenLocationsAndLevelButtonsShowTheirStars()
    {
        Open(1, 1);
        // Level 12's stars and tint index 11 are seeded before moving, so Location2 must read them
        // when it is shown.
        Score.Instance._jsonInternal["level"]["12"]["stars"].AsInt = 2;
        Score.Instance.tintColors[11] = new Color(0, 1, 0);
        Assert.Equal(0f, Alpha("prevLocation"));
        Program.TapButton("nextLocation");
        // The green minus red of the tint is 1, so the background took the seeded green from
        // tintColors[11].
        Assert.Equal(1f, GameObject.Find("Background").GetComponent<OTSprite>().tintColor.g - GameObject.Find("Background").GetComponent<OTSprite>().tintColor.r);
        Assert.Equal("Location2", GameObject.Find("Locations").transform.GetChild(0).name);
        Assert.Equal("2", Gate());
        Assert.Equal(1f, Alpha("prevLocation"));
        // Button level2 on Location2 shows the stars stored under level 12: two stars at depth
        // -10, with the third left at 0.
        Transform stars = GameObject.Find("level2").transform.GetChild(0);
        Assert.Equal(new[] { -10, -10, 0 }, new[] { "star1", "star2", "star3" }.Select(s => stars.FindChild(s).GetComponent<OTSprite>().depth));
        // Going back reuses the same star objects for Location1's level2, which has no stars, so
        // star1 returns to depth 0.
        Program.TapButton("prevLocation");
        Assert.Equal("Location1", GameObject.Find("Locations").transform.GetChild(0).name);
        Assert.Equal(0f, Alpha("prevLocation"));
        Assert.Equal(0, stars.FindChild("star1").GetComponent<OTSprite>().depth);
    }

    [Fact]
    public void TheCoinShopSellsCoinsAndAsksFriendsThenShowsTheWait()
    {
        Open(1, 1);
        Program.TapButton("btnCoin");
        Host.Frames(30);
        // The analytics event ends with the current level, 1.
        Assert.Equal(new[] { "Show coin shop 1" }, GA.GA_Design.events);
        Assert.Equal(3, Texts().Count(t => t == "Simple Pack"));
        Assert.Contains("Real Deal", Texts());
        // The first drawn button is the 5-coin offer. Confirming it sets coins to 5 and posts the
        // new total.
        Host.Click(Buttons()[0].rect);
        Host.Frames(12);
        Assert.Contains("Do you really want to buy 5 coins?", Texts());
        Program.ClickPopupButton(1);
        Assert.Equal(5, Score.Instance._json["coins"].AsInt);
        Assert.Contains("coins=5", WWW.requests.Last());

        // Asking friends closes the window and sends one Facebook request. Reopening the shop then
        // shows a 29:59 wait, and a second ask sends nothing more.
        Program.Click("Ask Friends!");
        Host.Frame();
        Assert.Empty(GameObject.FindGameObjectsWithTag("popup"));
        Assert.Single(FB.requests);
        Program.TapButton("btnCoin");
        Host.Frames(30);
        Assert.Contains("29:59", Texts());
        Program.Click("Ask Friends!");
        Assert.Single(FB.requests);
    }

    [Fact]
    public void TheMessagesWindowListsTheBonusGiftsAndAsks()
    {
        Open(1, 1);
        // The daily bonus value 30,2 is split into two labels. One gift and one ask follow, so the
        // message bar is drawn three times, once per row.
        Score.Instance._jsonOpen = JSON.Parse("{\"gifts\":{\"count\":1,\"dailyBonus\":\"30,2\",\"present\":[\"5 coins\"],\"id\":[\"7\"]},\"asks\":{\"count\":1,\"present\":[\"2 candy\"]}}");
        Object.Instantiate(Resources.Load("otherPrefabs/BigPopup", typeof(GameObject)));
        Host.Frames(30);
        Assert.Equal(new[] { "Daily Bonus!", "Collect your daily bonus!", "30", "2", "You`ve got a Gift!", " sent you coins!", "5", "Help !", "Send  candy!", "2" },
            Host.Shown.Where(d => d.kind == "Label").Select(d => d.text).Take(10));
        Assert.Equal(3, Host.Shown.Count(d => d.text == "barYourMessages"));
        Program.Click("Ok!");
        Assert.Empty(GameObject.FindGameObjectsWithTag("popup"));
    }

    /// <summary>
    /// Opens a small popup with Cancel and Buy, an action name and its argument, then runs 12
    /// frames so it can be clicked. Button index 1 confirms the action in these tests.
    /// </summary>
    static smallPopupScript Confirm(string text, string action, string extra)
    {
        GameObject popup = (GameObject)Object.Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)));
        popup.GetComponent<smallPopupScript>().InitPopup(text, "Cancel", "Buy", action, extra);
        Host.Frames(12);
        return popup.GetComponent<smallPopupScript>();
    }

    [Fact]
    public void ConfirmationsTradeWhenThePlayerCanPayAndOtherwiseHopToTheShop()
    {
        Open(1, 1);
        // buyCandy's argument is amount/price. With no coins, 10/1 fails into a not-enough-coins
        // popup, whose confirm button opens the coin shop and closes the small popup.
        Confirm("Do you really want to buy 10 candies?", "buyCandy", "10/1");
        Program.ClickPopupButton(1);
        Host.Frames(12);
        Assert.Contains("You don't have enough coins.", Texts());
        Program.ClickPopupButton(1);
        Host.Frames(2);
        Assert.Equal("coins", GameObject.FindWithTag("popup").GetComponent<bigPopupscrollView>().typeOfPopup);
        Assert.Null(GameObject.FindWithTag("smallPopup"));

        Score.Instance._json["coins"].AsInt = 3;
        // With 3 coins, 50/3 spends all of them and adds 50 candy.
        Confirm("Do you really want to buy 50 candies?", "buyCandy", "50/3");
        Program.ClickPopupButton(1);
        Assert.Equal(0, Score.Instance._json["coins"].AsInt);
        Assert.Equal(50, Score.Instance._json["candy"].AsInt);

        Score.Instance._jsonInternal["level"]["4"]["stars"].AsInt = 3;
        Score.Instance._json["level"]["4"]["resets"].AsInt = 7;
        // resetLevel 4 charges 5 candy (50 to 45), clears the level's stars and reset count, and
        // posts the level.
        Confirm("Reset the level?", "resetLevel", "4");
        Program.ClickPopupButton(1);
        Assert.Equal(45, Score.Instance._json["candy"].AsInt);
        Assert.Equal(0, Score.Instance._jsonInternal["level"]["4"]["stars"].AsInt);
        Assert.Equal(0, Score.Instance._json["level"]["4"]["resets"].AsInt);
        Assert.Contains("level=4", WWW.requests.Last());

        Score.Instance._json["locationsOpened"].AsInt = 2;
        // openNewLocation 40 charges 40 candy (45 to 5) and sets the current level to 11. It also
        // scrolls the view to x 640, the screen width set by Open.
        Confirm("Open the next location?", "openNewLocation", "40");
        Program.ClickPopupButton(1);
        Assert.Equal(5, Score.Instance._json["candy"].AsInt);
        Assert.Equal(11, Score.Instance._json["currentLevel"].AsInt);
        Assert.Equal(640f, GameObject.FindWithTag("MainCamera").GetComponent<levelSelect>().scrollViewVector.x);
    }

    [Fact]
    public void TheEnergyWindowRefillsEnergyForCandies()
    {
        Open(1, 1);
        // Energy is 2 with a restore timer running. Confirming needMoreEnergy opens the energy
        // window, whose first button refills energy to 5 for the 5 candy held.
        Score.Instance._json["energy"].AsInt = 2;
        Score.Instance.timeToRestoreEnergy = 1800;
        Score.Instance._json["candy"].AsInt = 5;
        Confirm("You need more energy.", "needMoreEnergy", string.Empty);
        Program.ClickPopupButton(1);
        Host.Frames(30);
        Assert.Contains("Get full energy", Texts());
        Assert.Contains("More Energy", Texts());
        Host.Click(Buttons()[0].rect);
        Host.Frames(12);
        Assert.Contains("Do you really want refil energy?", Texts());
        Program.ClickPopupButton(1);
        Host.Frame();
        Assert.Equal(0, Score.Instance._json["candy"].AsInt);
        Assert.Equal(5, Score.Instance._json["energy"].AsInt);
    }

    [Fact]
    public void OkOnlyConfirmationsHaveOneButtonAndLongTextsWrap()
    {
        Open(1, 1);
        // gotNewLocation ignores the empty text, shows its own message and has a single OK! button
        // on screen. Clicking the last drawn button closes it.
        smallPopupScript popup = Confirm("", "gotNewLocation", string.Empty);
        Assert.Single(Buttons(), b => b.rect.y > 0);
        Assert.Contains("OK!", Texts());
        Assert.Contains("Congratulations! Welcome to the new location!", Texts());
        Host.Click(Buttons().Last().rect);
        Assert.Null(GameObject.FindWithTag("smallPopup"));

        // A line break is inserted before the word that would overflow, here before "location".
        Confirm("You don't have enough candies to open this location, collect some more.", "null", string.Empty);
        Assert.Contains("You don't have enough candies to open this\n location, collect some more.", Texts());
    }

    /// <summary>
    /// Adds a tappable btnBuy named offer plus its x, holding what the player pays and gets, so buy
    /// popups can be driven without a shop window.
    /// </summary>
    static btnBuy Offer(float x, float gave, btnBuy.curency gaveIn, int got, btnBuy.curency gotIn)
    {
        GameObject button = LevelSelectScene.Button("offer" + x, x, -200);
        return Host.Add<btnBuy>(button, b => { b.youGave = gave; b.youGaveCurency = gaveIn; b.youGot = got; b.youGotCurency = gotIn; });
    }

    [Fact]
    public void ABuyPopupCarriesItsTradeToTheConfirmButton()
    {
        Open(1, 1);
        Score.Instance._json["candy"].AsInt = 12;
        Score.Instance._json["energy"].AsInt = 2;
        // Ten candies for energy: the popup shows the price 10. Buy spends it (12 to 2), fills
        // energy to 5, posts the new candy count and closes the popup.
        Offer(200, 10, btnBuy.curency.candy, -1, btnBuy.curency.energy);
        Program.TapButton("offer200");
        GameObject popup = GameObject.FindWithTag("popup");
        Assert.Equal(-201f, popup.transform.position.z);
        Assert.Equal("10", popup.transform.FindChild("icon").FindChild("text2").GetComponent<TextMesh>().text);
        Program.TapButton("btnBuy");
        Assert.Equal(2, Score.Instance._json["candy"].AsInt);
        Assert.Equal(5, Score.Instance._json["energy"].AsInt);
        Assert.Contains("candies=2", WWW.requests.Last());
        Assert.Empty(GameObject.FindGameObjectsWithTag("popup"));

        // This coin offer is labelled "full energy for". With no coins, Buy shows the
        // not-enough-coins message and candy stays at 2.
        Offer(100, 100, btnBuy.curency.coin, 3, btnBuy.curency.energy);
        Program.TapButton("offer100");
        Assert.Equal("full energy for", GameObject.Find("icon").transform.FindChild("text1").GetComponent<TextMesh>().text);
        Program.TapButton("btnBuy");
        Assert.Contains("You don't have enough coins.", Texts());
        Assert.Equal(2, Score.Instance._json["candy"].AsInt);
    }

    [Fact]
    public void ALocationBoughtWithCandiesOpensAndLeavesItsPopupPending()
    {
        Open(1, 1);
        Score.Instance._json["candy"].AsInt = 30;
        // Buying a location with all 30 candies opens a second location. It stores
        // PopNewLocationOpened as the pending popup that the next opening shows.
        Offer(200, 30, btnBuy.curency.candy, 1, btnBuy.curency.location);
        Program.TapButton("offer200");
        Assert.Equal("30", GameObject.Find("icon").transform.FindChild("text2").GetComponent<TextMesh>().text);
        Program.TapButton("btnBuy");
        Assert.Equal(0, Score.Instance._json["candy"].AsInt);
        Assert.Equal(2, Score.Instance._json["locationsOpened"].AsInt);
        Assert.Equal("PopNewLocationOpened", Score.Instance.smallPopup);
    }

    [Fact]
    public void AMoneyOfferGoesToTheStoreAndGrantsNothing()
    {
        Open(1, 1);
        // A money offer only sends its in-app id to the store. It grants no coins and opens no
        // popup.
        btnBuy offer = Offer(200, 2, btnBuy.curency.money, 50, btnBuy.curency.coin);
        offer.inAppID = "coins50";
        Program.TapButton("offer200");
        Assert.Equal(new[] { "coins50" }, Store.requests);
        Assert.Equal(0, Score.Instance._json["coins"].AsInt);
        Assert.Empty(GameObject.FindGameObjectsWithTag("popup"));
    }

    [Fact]
    public void AskFriendsRecordsItsEventAndShowsItsPopup()
    {
        // At level 14 the askFriends button logs an event ending in that level and opens a popup
        // at z -210.
        Open(14, 2);
        LevelSelectScene.Button("askFriends", 0, -250).AddComponent<btnAskFriends>();
        Program.TapButton("askFriends");
        Assert.Equal(new[] { "Ask friends btn 14" }, GA.GA_Design.events);
        Assert.Equal(-210f, GameObject.FindWithTag("popup").transform.position.z);
    }

    [Fact]
    public void TheCandyShopOpensItsWindowWithItsOffers()
    {
        Open(1, 1);
        // The candy window is the candy kind of bigPopupscrollView. It lists three "10 marvelous
        // candies" offers and a Super Sweet Pack.
        Program.TapButton("btnCandy");
        Host.Frames(30);
        Assert.Equal("candy", GameObject.FindWithTag("popup").GetComponent<bigPopupscrollView>().typeOfPopup);
        Assert.Equal(new[] { "Show candy shop 1" }, GA.GA_Design.events);
        Assert.Contains("Super Sweet Pack", Texts());
        Assert.Equal(3, Texts().Count(t => t == "10 marvelous candies"));
    }

    [Fact]
    public void ATapOnAReachedLevelSpendsEnergyAndLoadsItAndWithNoEnergyLeadsToTheEnergyPage()
    {
        // Level 4 is beyond current level 3, so tapping it spends no energy and loads nothing.
        Open(3, 1);
        Program.TapButton("level4");
        Host.Frames(20);
        Assert.Equal(5, Score.Instance._json["energy"].AsInt);
        Assert.Equal(0, Application.loadedLevel);

        // A reached level spends one energy and saves it before loading. It then plays the wait
        // screen's appear animation and loads that level after 20 frames.
        Program.TapButton("level3");
        Assert.Equal(4, JSON.Parse(PlayerPrefs.GetString("json", "{}"))["energy"].AsInt);
        Assert.Equal(new[] { "appear" }, GameObject.Find("waitScreen").GetComponent<Animation>().played);
        Host.Frames(20);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(4, Score.Instance._json["energy"].AsInt);

        // With no energy, the tap shows a not-enough-energy popup whose confirm button opens the
        // energy window instead of loading.
        Open(3, 1);
        Score.Instance._json["energy"].AsInt = 0;
        Score.Instance.timeToRestoreEnergy = 3000;
        Program.TapButton("level1");
        Host.Frames(12);
        Assert.Contains("You don't have enough energy.", Texts());
        Program.ClickPopupButton(1);
        Host.Frames(30);
        Assert.Equal("energy", GameObject.FindWithTag("popup").GetComponent<bigPopupscrollView>().typeOfPopup);
        Assert.Equal(0, Application.loadedLevel);
    }
}
