/*
 * Draws a modal popup with Unity's immediate-mode GUI: a full-screen black box, a background
 * texture, a message, and either a cancel/confirm pair or a single OK button. The layout is sized
 * against a 760-pixel-wide reference and scaled to the screen. A caller instantiates the prefab
 * and calls one of the InitPopup overloads, which set the captions, the action key and its extra
 * data, and start a slide-in that raises yMove toward zero on each OnGUI call. Pressing confirm
 * runs Action, which branches on the action key to spend or grant resources held in
 * Score.Instance's JSON or to open a follow-up popup, then destroys this object.
 */
using UnityEngine;

public class smallPopupScript : MonoBehaviour {
    /// <summary>
    /// Set by InitPopup and cleared by OnGUI once yMove reaches 0, so the slide-in runs once per
    /// initialisation.
    /// </summary>
    private bool isAppear;
    /// <summary>
    /// Vertical offset added to every rect. It starts 1000 pixels up so the window stays off screen
    /// until InitPopup begins the slide.
    /// </summary>
    private float yMove = -1000f;
    private float windowWidth;
    private float windowHeight;
    private Texture textureBack;
    private Font playtime;
	// Use this for initialization
	void Start () {
        playtime = Resources.Load("font/playtime", typeof(Font)) as Font;
	}

    private string text = "Hello :)";
    private string buttonCancel = "btnPink";
    private string buttonConfirm = "btnPink";
    private string buttonCancelText = "Cancel";
    private string buttonConfirmText = "Confirm";
    /// <summary>
    /// Action key read by OnGUI to pick the button layout and by Action to pick the behaviour; the
    /// string "null" makes confirm only log and close.
    /// </summary>
    private string typeOfAction = "null";
    /// <summary>
    /// Action-specific data: "amount/price" for the buy actions, split at the slash; the level
    /// number for resetLevel; the candy price for openNewLocation, which OnGUI also prints beside
    /// the candy icon.
    /// </summary>
    private string extraInf = "null";
    private bool save;
    private void OnGUI(){
        // Everything scales with screen width; at 1520 pixels, scale is 2 and the window is 1062
        // by 438.
        float scale = Screen.width/760.0f;
        // Lower GUI depth draws on top, so this popup covers OnGUI output from scripts with a
        // higher depth.
        GUI.depth = -5;
        // An opaque black tint for the full-screen box, then a transparent tint so the later
        // labels and text area draw without visible skins.
        GUI.backgroundColor = new Color(0f,0f,0f, 1f);
        GUI.Box(new Rect(0,0,Screen.width,Screen.height), string.Empty);
        GUI.backgroundColor = new Color(0f,0f,0f, 0f);
        windowWidth = 531*scale;
        windowHeight = 219*scale;
        textureBack = Resources.Load("Windows/popupSmall", typeof(Texture)) as Texture;
        GUI.Label(new Rect((Screen.width - windowWidth) / 2, (Screen.height - windowHeight) * 0.5f + yMove, windowWidth, windowHeight), textureBack);
        GUIStyle Gui_style = new GUIStyle();
        Gui_style.alignment = TextAnchor.MiddleCenter;
        Gui_style.fontSize = Mathf.RoundToInt(25*scale);
        Gui_style.normal.textColor = new Color(0,0,0);
        Gui_style.font = playtime;
        GUIStyle GuiButtons_style = new GUIStyle();
        GuiButtons_style.alignment = TextAnchor.MiddleCenter;
        GuiButtons_style.fontSize = Mathf.RoundToInt(25*scale);
        GuiButtons_style.normal.textColor = new Color(1f,240/255f,240/255f);
        GuiButtons_style.font = playtime;
        // The string GUI.TextArea returns is discarded, so anything typed into it is lost on the
        // next call.
        GUI.TextArea(new Rect((Screen.width - windowWidth) / 2, (Screen.height - windowHeight) * 0.6f + yMove - 10*scale, windowWidth, windowHeight*0.5f), text, Gui_style);
        // The three notice types get one centred OK-style button; every other type gets cancel and
        // confirm.
        if ((typeOfAction != "gotNewLocation")&&(typeOfAction != "dontHaveStars")&&(typeOfAction != "fullEnergy")) {
            // Cancel removes the first object found with the "smallPopup" tag rather than
            // destroying this object directly.
            if (MyGUI.Button(new Rect(Screen.width/2-windowWidth*0.5f + 80*scale, (Screen.height - windowHeight) * 0.84f + yMove, windowWidth/2.5f, windowHeight*0.3f), buttonCancel)) {
                    Score.Instance.btnPush.Play();
                    GameObject gameObj = GameObject.FindGameObjectWithTag("smallPopup");
                    if (gameObj != null)
                    {
                        Destroy(gameObj);
                    }
            }
            // Action ends by destroying this object, so no separate close is needed here.
            if (MyGUI.Button(new Rect(Screen.width/2+30*scale, (Screen.height - windowHeight) * 0.84f + yMove, windowWidth/2.5f, windowHeight*0.3f), buttonConfirm)) {
                    Score.Instance.btnPush.Play();
                    Action();
            }
            // For openNewLocation and resetLevel, the confirm button shows a candy icon and a
            // price instead of the confirm caption. The fixed "5" matches the reset price charged
            // in Action.
            if(typeOfAction == "openNewLocation"){
                GUI.Label(new Rect(Screen.width/1.69f, (Screen.height - windowHeight) * 0.864f + yMove, windowWidth/17, windowHeight*0.21f), Resources.Load("Windows/candy", typeof(Texture)) as Texture);
                GUI.Label(new Rect(Screen.width/1.93f, (Screen.height - windowHeight) * 0.84f + yMove, windowWidth/2.5f, windowHeight*0.3f), extraInf, GuiButtons_style);
            }else if (typeOfAction == "resetLevel"){
                GUI.Label(new Rect(Screen.width/1.69f, (Screen.height - windowHeight) * 0.864f + yMove, windowWidth/17, windowHeight*0.21f), Resources.Load("Windows/candy", typeof(Texture)) as Texture);
                GUI.Label(new Rect(Screen.width/1.93f, (Screen.height - windowHeight) * 0.84f + yMove, windowWidth/2.5f, windowHeight*0.3f), "5", GuiButtons_style);
            }else{
                GUI.Label(new Rect(Screen.width/2, (Screen.height - windowHeight) * 0.84f + yMove, windowWidth/2.5f, windowHeight*0.3f), buttonConfirmText, GuiButtons_style);
            }
            // Captions are drawn after the buttons so the text sits on top of the button images.
            GUI.Label(new Rect(Screen.width/2-windowWidth*0.5f + 50*scale, (Screen.height - windowHeight) * 0.84f + yMove, windowWidth/2.5f, windowHeight*0.3f), buttonCancelText, GuiButtons_style);
        }else{
            if (MyGUI.Button(new Rect(Screen.width/2-windowWidth*0.2f + 30*scale, (Screen.height - windowHeight) * 0.84f + yMove, windowWidth*0.4f, windowHeight*0.3f), buttonCancel)) {
                Destroy(gameObject);
                Score.Instance.btnPush.Play();
            }
            GUI.Label(new Rect(Screen.width/2-windowWidth*0.2f, (Screen.height - windowHeight) * 0.84f + yMove, windowWidth*0.4f, windowHeight*0.3f), buttonCancelText, GuiButtons_style);
        }
        // The slide moves 100 pixels per OnGUI call and clamps at 0: -1000, -900, and so on,
        // landing after ten calls. OnGUI can run more than once per frame, so this can take fewer
        // than ten frames.
        if(isAppear){
            yMove += 100;
            if(yMove >= 0){
                yMove = 0;
                isAppear = false;
            }
        }
    }
	
    /// <summary>
    /// Base overload. The two notice types replace the caller's text with a fixed message and the
    /// cancel caption with "OK!", overriding whatever the longer overloads set just before.
    /// </summary>
    public void InitPopup(string _text, string _typeOfAction, string _extraInf){
        isAppear = true;
        if (_typeOfAction == "gotNewLocation") {
            _text = "Congratulations! Welcome to the new location!";
            buttonCancelText = "OK!";
        }else
            if(_typeOfAction == "dontHaveStars"){
                _text = "Collect All stars to continue.";
                buttonCancelText = "OK!";
            }
        // Integer division gives k, the number of wraps; a 95-character text gives k = 2. Each
        // pass inserts a newline before the first space at or after index i*40. Earlier insertions
        // shift later text by one character, and when no space remains the pass is skipped.
        int k = Mathf.RoundToInt(_text.Length / 40);
        if (k >= 1){
            for (int i = 1; i <= k; i++){
                if (_text.IndexOf(" ", i * 40) > 0){
                    _text = _text.Insert(_text.IndexOf(" ", i * 40), "\n");
                }
            }
        }

        text = _text;
        typeOfAction = _typeOfAction;
        extraInf = _extraInf;
    }
    /// <summary>
    /// Sets both captions, then delegates; for the notice types the base overload still overwrites
    /// the cancel caption.
    /// </summary>
    public void InitPopup(string _text, string _buttonCancelText, string _buttonConfirmText, string _typeOfAction, string _extraInf){
        buttonCancelText = _buttonCancelText;
        buttonConfirmText = _buttonConfirmText;
        InitPopup(_text, _typeOfAction, _extraInf);
    }
    
    /// <summary>
    /// Also sets the button image names passed to MyGUI.Button.
    /// </summary>
    public void InitPopup(string _text, string _buttonCancelText, string _buttonConfirmText, string _buttonCancel, string _buttonConfirm, string _typeOfAction, string _extraInf){
        buttonCancelText = _buttonCancelText;
        buttonConfirmText = _buttonConfirmText;
        buttonCancel = _buttonCancel;
        buttonConfirm = _buttonConfirm;
        InitPopup(_text, _typeOfAction, _extraInf);
    }

    void Action(){
        if (typeOfAction == "null"){
            print("nothing happens");
        }
        else if (typeOfAction == "buyCoins"){
            int addCoins = 0;
            // The number before the slash is added to coins without any price check; "500/..."
            // adds 500. PostResourses is then called on the HSController of the object tagged
            // "facebookBtn".
            addCoins = int.Parse(extraInf.Substring(0, extraInf.IndexOf("/")));
            Score.Instance._json["coins"].AsInt = Score.Instance._json["coins"].AsInt + addCoins;
            GameObject.FindWithTag("facebookBtn").GetComponent<HSController>().PostResourses();
        }
        else if (typeOfAction == "buyCandy"){
            int addCandy = 0;
            int CandyPrice = 0;
            // With "10/200", 10 candy cost 200 coins and are granted only if at least 200 coins
            // remain. Otherwise a new popup offers coins through the buyCoinsPopup action.
            addCandy = int.Parse(extraInf.Substring(0, extraInf.IndexOf("/")));
            CandyPrice = int.Parse(extraInf.Substring(extraInf.IndexOf("/") + 1));
            if (Score.Instance._json["coins"].AsInt - CandyPrice >= 0)
            {
                Score.Instance._json["coins"].AsInt = Score.Instance._json["coins"].AsInt - CandyPrice;
                Score.Instance._json["candy"].AsInt = Score.Instance._json["candy"].AsInt + addCandy;
                GameObject.FindWithTag("facebookBtn").GetComponent<HSController>().PostResourses();
            }
            else {
                GameObject gameObj = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                gameObj.GetComponent<smallPopupScript>().InitPopup("You don't have enough coins.", "Cancel", "Buy Coins", "buyCoinsPopup", string.Empty);
            }
        }
        else if (typeOfAction == "buyEnergy"){
            int energyPrice = 0;
            int lowerTime = 0;
            // "lowerTime/price": the candy price buys lowerTime steps off the energy restore
            // timer.
            lowerTime = int.Parse(extraInf.Substring(0, extraInf.IndexOf("/")));
            energyPrice = int.Parse(extraInf.Substring(extraInf.IndexOf("/") + 1));
            if (Score.Instance._json["candy"].AsInt - energyPrice >= 0)
            {
                Score.Instance._json["candy"].AsInt = Score.Instance._json["candy"].AsInt - energyPrice;
                Score.Instance.timeToRestoreEnergy = Score.Instance.timeToRestoreEnergy - (Score.Instance.timeToRestoreEnergyDefaultStep) * lowerTime;
                // The timer is clamped at 0, and the stored rest time is reset to "0" along with
                // it.
                if (Score.Instance.timeToRestoreEnergy < 0)
                {
                    Score.Instance.timeToRestoreEnergy = 0;
                    Score.Instance._json["timeOfEnergyRest"] = "0";
                }
                GameObject.FindWithTag("facebookBtn").GetComponent<HSController>().PostResourses();
            }
            else {
                GameObject gameObj = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                gameObj.GetComponent<smallPopupScript>().InitPopup("You don't have enough candies.", "Cancel", "Buy Candies", "buyCandyPopup", string.Empty);
            }
        }
        else if (typeOfAction == "resetLevel"){
            // A reset costs a fixed 5 candy. It zeroes the level's stars in _jsonInternal and its
            // resets count in _json, keyed by the level number in extraInf. It then posts
            // resources and posts scores for that level.
            int candyPriceForReset = 5;
            if (Score.Instance._json["candy"].AsInt - candyPriceForReset >= 0){
                Score.Instance._json["candy"].AsInt = Score.Instance._json["candy"].AsInt - candyPriceForReset;
                Score.Instance._jsonInternal["level"][extraInf.ToString()]["stars"].AsInt = 0;
                Score.Instance._json["level"][extraInf.ToString()]["resets"].AsInt = 0;
                GameObject.FindWithTag("facebookBtn").GetComponent<HSController>().PostResourses();
                GameObject.FindWithTag("facebookBtn").GetComponent<HSController>().PostScores(int.Parse(extraInf));
            }
            else{
                GameObject gameObj = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                gameObj.GetComponent<smallPopupScript>().InitPopup("You don't have enough candies.", "OK", "Buy Candies", "buyCandyPopup", string.Empty);
            }
        }else if (typeOfAction == "buyCandyPopup"){
            // This branch and the next two close any object tagged "popup" and open the BigPopup
            // prefab on the candy, coins or energy page.
            GameObject gameObj = GameObject.FindGameObjectWithTag("popup");
            if (gameObj != null)
            {
                Destroy(gameObj);
            }
            GameObject gameObject = Resources.Load("otherPrefabs/BigPopup", typeof(GameObject)) as GameObject;
            GameObject newObject = Instantiate(gameObject, transform.position, transform.rotation) as GameObject;
            newObject.GetComponent<bigPopupscrollView>().ChangeTypeOfPopup("candy");
        }else if (typeOfAction == "buyCoinsPopup"){
            GameObject gameObj = GameObject.FindGameObjectWithTag("popup");
            if (gameObj != null)
            {
                Destroy(gameObj);
            }
            GameObject gameObject = Resources.Load("otherPrefabs/BigPopup", typeof(GameObject)) as GameObject;
            GameObject newObject = Instantiate(gameObject, transform.position, transform.rotation) as GameObject;
            newObject.GetComponent<bigPopupscrollView>().ChangeTypeOfPopup("coins");
        }else if (typeOfAction == "needMoreEnergy"){
            GameObject gameObj = GameObject.FindGameObjectWithTag("popup");
            if (gameObj != null)
            {
                Destroy(gameObj);
            }
            GameObject gameObject = Resources.Load("otherPrefabs/BigPopup", typeof(GameObject)) as GameObject;
            GameObject newObject = Instantiate(gameObject, transform.position, transform.rotation) as GameObject;
            newObject.GetComponent<bigPopupscrollView>().ChangeTypeOfPopup("energy");
        }
        else if (typeOfAction == "openNewLocation")
        {
            // On success, currentLevel becomes the first level of the last opened location:
            // locationsOpened 3 gives (3-1)*10+1 = 21. The level-select view is also scrolled by
            // two screen widths.
            int candyPriceForReset = int.Parse(extraInf);
            if (Score.Instance._json["candy"].AsInt - candyPriceForReset >= 0)
            {
                Score.Instance._json["candy"].AsInt = Score.Instance._json["candy"].AsInt - candyPriceForReset;
                Score.Instance._json["currentLevel"].AsInt = (Score.Instance._json["locationsOpened"].AsInt - 1) * 10 + 1;
                GameObject.FindWithTag("MainCamera").GetComponent<levelSelect>().scrollViewVector = new Vector2(Screen.width*(Score.Instance._json["locationsOpened"].AsInt - 1), 0f);
                GameObject.FindWithTag("facebookBtn").GetComponent<HSController>().PostResourses();
                GameObject.FindWithTag("facebookBtn").GetComponent<HSController>().PostScores(Score.Instance._json["currentLevel"].AsInt);
            }
            else
            {
                GameObject gameObj = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                gameObj.GetComponent<smallPopupScript>().InitPopup("You don't have enough candies.", "Cancel", "Buy Candies", "buyCandyPopup", string.Empty);
            }
        }
        // This runs after every branch, including those that spawn a follow-up popup, so the
        // confirm popup always closes.
        Destroy(gameObject);
    }
	// Update is called once per frame
	void Update () {
	    
	}
}
