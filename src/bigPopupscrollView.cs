/*
 * Shows a popup window drawn with Unity's immediate-mode GUI in one of four modes chosen by
 * typeOfPopup: a messages list read from Score.Instance._jsonOpen, or a coins, candy or energy
 * shop list. Start loads fonts and textures and sizes the per-sender arrays. ChangeTypeOfPopup
 * sets the scroll-view offsets used by the shop modes. Each OnGUI pass rebuilds the styles from
 * the scale k, picks the background and window size for the mode, and draws rows inside a scroll
 * view. Update tracks whether a small confirm popup is open, which blocks every action button
 * here. It also drags the scroll position by raycast and slides the window in by raising yMove.
 * Action buttons play a sound and then either spawn the smallPopup prefab with an action name or
 * destroy the object tagged "popup".
 */
using UnityEngine;

public class bigPopupscrollView : MonoBehaviour
{
	/// <summary>
	/// Set in each Update from whether any object tagged "smallPopup" exists. Every action button
	/// tests it after MyGUI.Button returns, so buttons are still drawn but clicks are ignored while
	/// a confirm popup is open.
	/// </summary>
	private bool isSmallPopup = false;
	/// <summary>
	/// Passed into GUI.BeginScrollView and taken back from it on each OnGUI pass. Update also
	/// shifts its y while the user drags over this object's collider.
	/// </summary>
	public UnityEngine.Vector2 scrollPosition = Vector2.zero;
	RaycastHit hit;
	float prevY;
	bool isMoving;
	/// <summary>
	/// Holds the smaller screen side from construction time. OnGUI recomputes it on each pass
	/// before it sizes the scroll view at 0.63 of it.
	/// </summary>
	float min = Mathf.Min(Screen.width, Screen.height);
	float windowWidth;
	float windowHeight;
	/// <summary>
	/// Scale factor, Screen.width/760, set again in Start, ChangeTypeOfPopup and OnGUI. A
	/// 1520-pixel-wide screen gives k = 2, so a 638*k message bar is drawn 1276 pixels wide.
	/// </summary>
	private float k = 1.0f;
	Font kavoon, playtime;
	/// <summary>
	/// aTexture and aName are parallel arrays with the gifts first and then the asks, so ask i uses
	/// slot i plus the gift count. Start creates them only in messages mode.
	/// </summary>
	Texture[] aTexture;
	string[] aName;
	Texture aTextureFrame;
	
	GUIStyle zagolovok = new GUIStyle();
	GUIStyle zagolovokLine = new GUIStyle();
	GUIStyle textLine = new GUIStyle();
	GUIStyle numberLine = new GUIStyle();
	GUIStyle text = new GUIStyle();
	GUIStyle buttonStyle = new GUIStyle();
	GUIStyle buttonStyleSmall = new GUIStyle();
	GUIStyle AskFriendTimeLeft = new GUIStyle();
	
	Texture textureBarYourMesages;
	Texture buttonClose;
	Texture textureBack0, textureBack, textureBackCoins, textureEnergy, textureBackCandy;
	
	string buttonCollect;
	string buttonAskFriend, buttonAskFriendDisable;
	
	Texture labelAskFriendTimeBack;
	
	Texture textureCoin, textureCandy, textureArrowR, textureArrowL;
	
	Texture textureBackEnergy;
	
	/// <summary>
	/// Vertical offset added to the window, scroll view, title and bottom buttons. At -1000 the
	/// window sits off-screen above, and Update raises it toward 0 to slide it in.
	/// </summary>
	public float yMove = -1000.0f;
	
	/// <summary>
	/// Expected to be "messages", "coins", "candy" or "energy". Any other value draws no rows and
	/// keeps the previous background and bar textures.
	/// </summary>
	public string typeOfPopup = "messages";
	
	int loadedSendersPictures, loadedSendersNames;
	
	/// <summary>
	/// Gates the slide-in and the levelSelect.isLoading reset in Update. Start sets it for shop
	/// modes and for an empty message list, and Update clears it once the slide ends.
	/// </summary>
	bool texturesLoaded;
	
	public GUISkin GUISkinPopup;
	
	/// <summary>
	/// Base text unit: 10% of the screen height at construction. Font sizes are dy*k over a
	/// divisor, so a 1520x800 screen gives dy = 80 and k = 2, and numberLine gets round(160/3) =
	/// 53.
	/// </summary>
	private float dy = Screen.height*0.1f;	
	/// <summary>
	/// Builds the message rows, each 0.11 of the screen height: an optional daily-bonus row, then
	/// one row per gift, then one per ask. It counts them in nLines. OnGUI calls BeginScrollView
	/// before this method runs, so the scroll content height always uses the count from the
	/// previous pass.
	/// </summary>
	private void messagesGui()
	{
		nLines = 0;
		float topOfLine = 0;
		// Row count for the background bars: gifts plus asks, plus one more below if a daily bonus
		// is present.
		int totalLines = Score.Instance._jsonOpen["gifts"]["count"].AsInt + Score.Instance._jsonOpen["asks"]["count"].AsInt;
		
		// The bonus counts only when the node exists and its textual form is longer than two
		// characters. The same test at the drawing step keeps the bar count and the drawn rows in
		// step.
		if(Score.Instance._jsonOpen["gifts"]["dailyBonus"] != null && Score.Instance._jsonOpen["gifts"]["dailyBonus"].ToString().Length > 2)
		{
			totalLines ++;
		}
		
		// Bars are drawn before any text so the labels sit on top. Row j starts at
		// j*0.11*Screen.height inside the scroll content.
		for (int j = 0; j < totalLines; j++)
		{
			GUI.DrawTexture(new Rect(0, j*Screen.height*0.11f, 638* k, 68* k), textureBarYourMesages);
		}
		
		if(Score.Instance._jsonOpen["gifts"]["dailyBonus"] != null && Score.Instance._jsonOpen["gifts"]["dailyBonus"].ToString().Length > 2)
		{
			// The value must hold two numbers split by a comma. "50,3" shows 50 beside the coin
			// icon and 3 beside the candy icon. The part before the comma goes to the coin and the
			// rest goes to the candy.
			string dailyBonus = Score.Instance._jsonOpen["gifts"]["dailyBonus"];
			// The daily bonus always takes row 0. Its title and text sit 0.01 and 0.06 of the
			// screen height below the row top.
			GUI.Label(new Rect(Screen.height*0.15f, Screen.height*0.01f, 100f* k, 20f* k), "Daily Bonus!", zagolovokLine);
			GUI.Label(new Rect(Screen.height*0.15f, Screen.height*0.06f, 100f* k, 20f* k), "Collect your daily bonus!", textLine);
			
			GUI.Label(new Rect (Screen.width*0.35f, Screen.height*0.11f*0f, Screen.width*0.1f, Screen.width*0.1f),textureCoin);
			GUI.Label(new Rect (Screen.width*0.3650f, Screen.height*0.11f*0, Screen.width*0.08f, Screen.width*0.08f), dailyBonus.Substring(0, dailyBonus.IndexOf(",")), numberLine);
			
			GUI.Label(new Rect (Screen.width*0.48f, Screen.height*0.11f*0, Screen.width*0.1f, Screen.width*0.1f),textureCandy);
			GUI.Label(new Rect (Screen.width*0.4950f, Screen.height*0.11f*0, Screen.width*0.08f, Screen.width*0.08f), dailyBonus.Substring(dailyBonus.IndexOf(",")+1), numberLine);
			
			nLines++;
		}
		if(Score.Instance._jsonOpen["gifts"]["count"].AsInt > 0)
		{
			topOfLine += 75f;
			for (int i = 0; i < Score.Instance._jsonOpen["gifts"]["count"].AsInt; i++)
			{
				// Taking the row from nLines pushes the gifts below the bonus row. With a bonus,
				// the first gift lands on row 1 at y = 0.11*Screen.height.
				int currentLine = nLines;
				
				// Each entry must read as amount, space, unit. "5 coins" splits at the first space
				// into num "5" and quant "coins".
				string rec = Score.Instance._jsonOpen["gifts"]["present"][i];
				string quant = rec.Substring(rec.IndexOf(" ")+1);
				string num = rec.Substring(0,rec.IndexOf(" "));
				
				Texture currentTexture = textureCandy;
				// Only the units "coins" and "coin" get the coin icon. Every other unit falls back
				// to the candy icon.
				if(quant == "coins" || quant == "coin")
				{
					currentTexture = textureCoin;
				}
				
				GUI.Label(new Rect(Screen.height*0.13f, Screen.height*(currentLine*0.11f+0.01f), 100f* k, 20f* k), "You`ve got a Gift!", zagolovokLine);
				// Gifts occupy the first slots of aName and aTexture, so gift i reads index i
				// directly.
				GUI.Label(new Rect(Screen.height*0.13f, Screen.height*(currentLine*0.11f+0.06f), 100f* k, 20f* k),aName[i] + " sent you " + quant + "!", textLine);
				
				GUI.Label(new Rect (Screen.width*0.434f, Screen.height*(currentLine*0.11f+0.026f), Screen.width*0.1f, Screen.width*0.1f),textureArrowR);
								
				GUI.Label(new Rect (Screen.width*0.48f, Screen.height*(0.11f*currentLine), Screen.width*0.1f, Screen.width*0.1f),currentTexture);
				GUI.Label(new Rect (Screen.width*0.4920f, Screen.height*(0.11f*currentLine), Screen.width*0.08f, Screen.width*0.08f),num, numberLine);
				
				// The sender picture is drawn first and the photo frame label goes over it. The
				// frame texture is fetched with Resources.Load on every pass for every row.
				GUI.DrawTexture(new Rect(Screen.width*0.361f, Screen.height*(currentLine*0.11f+0.017f), Screen.width*0.060f, Screen.width*0.060f), aTexture[i],  ScaleMode.ScaleToFit, true, 1);
				GUI.Label(new Rect (Screen.width*0.35f, Screen.height*0.11f*currentLine, Screen.width*0.1f, Screen.width*0.1f),Resources.Load("LevelSelect/photoFrame", typeof(Texture)) as Texture);
				
				nLines++;
			}
			
		}
		if(Score.Instance._jsonOpen["asks"]["count"].AsInt > 0)
		{
			// Ask rows follow all gift rows through nLines. Their sender data is offset by the
			// gift count: with 2 gifts, the first ask reads aName[2] and aTexture[2].
			for (int i = 0; i < Score.Instance._jsonOpen["asks"]["count"].AsInt; i++)
			{
				int currentLine = nLines;
				
				string rec = Score.Instance._jsonOpen["asks"]["present"][i];
				string quant = rec.Substring(rec.IndexOf(" ")+1);
				string num = rec.Substring(0,rec.IndexOf(" "));
				Texture currentTexture = textureCandy;
				if(quant == "coins" || quant == "coin")
				{
					currentTexture = textureCoin;
				}
				
				GUI.Label(new Rect(Screen.height*0.13f, Screen.height*(currentLine*0.11f+0.01f), 100f* k, 20f* k), "Help "+ aName[i+Score.Instance._jsonOpen["gifts"]["count"].AsInt] +"!", zagolovokLine);
				GUI.Label(new Rect(Screen.height*0.13f, Screen.height*(currentLine*0.11f+0.06f), 100f* k, 20f* k), "Send "+ aName[i+Score.Instance._jsonOpen["gifts"]["count"].AsInt] +" " + quant + "!", textLine);
				
				// The left arrow, in place of the right arrow used for gifts, is what tells an ask
				// row apart from a gift row.
				GUI.Label(new Rect (Screen.width*0.434f, Screen.height*(currentLine*0.11f+0.026f), Screen.width*0.1f, Screen.width*0.1f),textureArrowL);
				
				GUI.Label(new Rect (Screen.width*0.48f, Screen.height*(0.11f*currentLine), Screen.width*0.1f, Screen.width*0.1f),currentTexture);
				GUI.Label(new Rect (Screen.width*0.4920f, Screen.height*(0.11f*currentLine), Screen.width*0.08f, Screen.width*0.08f),num, numberLine);
				
				GUI.DrawTexture(new Rect(Screen.width*0.361f, Screen.height*(currentLine*0.11f+0.017f), Screen.width*0.060f, Screen.width*0.060f), aTexture[i + Score.Instance._jsonOpen["gifts"]["count"].AsInt],  ScaleMode.ScaleToFit, true, 1);
				GUI.Label(new Rect (Screen.width*0.35f, Screen.height*0.11f*currentLine, Screen.width*0.1f, Screen.width*0.1f),Resources.Load("LevelSelect/photoFrame", typeof(Texture)) as Texture);
				nLines++;
			}
			
		}
	}
		
	/// <summary>
	/// Row count left by the last messagesGui call. Shop modes never set it, so their scroll
	/// content height stays 0.
	/// </summary>
	int nLines = 0;
	
	/// <summary>
	/// xCoins, yCoins, dxCoins and dyCoins are set only by ChangeTypeOfPopup for shop modes. They
	/// shift the scroll view's x by half of xCoins and its y by yCoins, and change its width and
	/// height. They default to 0.
	/// </summary>
	float xCoins;
	
	float yCoins;
	
	float dxCoins
		;
		
	float dyCoins;
	
	/// <summary>
	/// Draws three identical 5-coin rows and then a taller 10-coin row below them. Each buy button
	/// opens the smallPopup prefab with action "buyCoins" and a string pairing the amount with the
	/// price shown on that row, such as 5 and 2.
	/// </summary>
	private void coinsGui()
	{
		
		 
		// Number of standard rows. It also sets the row index of the larger offer drawn after the
		// loop.
		int nCoins = 3;
		
		string buttonOrange = "btnSmallOrange";
		// This local replaces the field of the same name inside this method and loads the same
		// asset that Start loads.
		Texture textureCoin = Resources.Load("Windows/coinNumber", typeof(Texture)) as Texture;
		GUIStyle buyBtnCoinTextStyle = new GUIStyle();
			buyBtnCoinTextStyle.alignment = TextAnchor.MiddleCenter;
			buyBtnCoinTextStyle.fontSize = Mathf.RoundToInt(dy*k/2f);
			buyBtnCoinTextStyle.normal.textColor = new Color(255,255,255);
			buyBtnCoinTextStyle.font = playtime;
		GUIStyle textStyle = new GUIStyle();
			textStyle.font = kavoon;
			textStyle.alignment = TextAnchor.MiddleCenter;
			textStyle.fontSize = Mathf.RoundToInt(dy*k/3f);
			textStyle.normal.textColor = new Color(255,255,255);
		GUIStyle priceStyle = new GUIStyle();
			priceStyle.alignment = TextAnchor.MiddleCenter;
			priceStyle.fontSize = Mathf.RoundToInt(dy*k/3f);
			priceStyle.normal.textColor = new Color(0,0,0);
		
		for(int i = 0; i < nCoins; i++)
		{
			// Bar width scales the 466-unit shop window down to 453 units. With k = 1 the window
			// is 466 pixels and the bar is 453.
			GUI.DrawTexture(new Rect(Screen.width*0.008f, i*Screen.height*0.11f, windowWidth*453/466, 66* k), textureBarYourMesages);
			
			GUI.Label(new Rect(Screen.width*0.03f, Screen.height*(0.11f*i-0.005f), Screen.width*0.1f, Screen.width*0.1f), textureCoin);
			GUI.Label(new Rect(Screen.width*0.042f, Screen.height*(0.11f*i-0.005f), Screen.width*0.08f, Screen.width*0.08f), "5", numberLine);
			
			// The button is evaluated first, so it is drawn even while a confirm popup is open.
			// Only the click is suppressed.
			if(MyGUI.Button(new Rect(Screen.width*0.44f, Screen.height*(0.11f*i+0.01f), Screen.width*0.22f, Screen.width*0.1f), buttonOrange) && isSmallPopup == false)
			{
				Score.Instance.btnPush.Play();
				GameObject newPopup = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)),new Vector3(0,0,0),Quaternion.identity)as GameObject;
				newPopup.GetComponent<smallPopupScript>().InitPopup("Do you really want to buy 5 coins?","Cancel","Buy","buyCoins","5/2");
			}
			
			GUI.Label(new Rect(Screen.width*0.45f, Screen.height*(0.11f*i-0.003f), Screen.width*0.11f, Screen.width*0.1f), "Buy", textStyle);
			GUI.Label(new Rect(Screen.width*0.34f, Screen.height*(0.11f*i+0.001f), Screen.width*0.11f, Screen.width*0.1f), "2 usd", priceStyle);
			
			// The horizontal position comes from Screen.height, so the row text moves with the
			// screen height rather than the width.
			GUI.Label(new Rect(Screen.height*0.20f, Screen.height*(i*0.11f+0.020f), 100f* k, 20f* k), "Simple Pack", zagolovokLine);
			GUI.Label(new Rect(Screen.height*0.20f, Screen.height*(i*0.11f+0.065f), 100f* k, 20f* k), "5 coins", textLine);
		}
		Texture textureBar2 = Resources.Load("Windows/bar2Shop", typeof(Texture)) as Texture;
			
		// Placing the premium row at index nCoins puts it right after the loop, row 3, at 0.33 of
		// the screen height.
		int currentCoinBtn = nCoins;			
		// The premium bar uses the bar2Shop texture and is 78*k tall, against 66*k for the
		// standard rows.
		GUI.DrawTexture(new Rect(Screen.width*0.008f, currentCoinBtn*Screen.height*0.11f, windowWidth*453/466, 78* k), textureBar2);
		
		GUI.Label(new Rect(Screen.width*0.03f, Screen.height*(0.11f*currentCoinBtn+0.015f), Screen.width*0.1f, Screen.width*0.1f), textureCoin);
		GUI.Label(new Rect(Screen.width*0.042f, Screen.height*(0.11f*currentCoinBtn+0.015f), Screen.width*0.08f, Screen.width*0.08f), "10", numberLine);
			
		if(MyGUI.Button(new Rect(Screen.width*0.44f, Screen.height*(0.11f*currentCoinBtn+0.028f), Screen.width*0.22f, Screen.width*0.1f), buttonOrange) && isSmallPopup == false)
		{
			Score.Instance.btnPush.Play();
			GameObject newPopup = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)),new Vector3(0,0,0),Quaternion.identity)as GameObject;
			newPopup.GetComponent<smallPopupScript>().InitPopup("Do you really want to buy 10 coins?", "Cancel", "Buy", "buyCoins", "10/3");
		}
		
		GUI.Label(new Rect(Screen.width*0.45f, Screen.height*(0.11f*currentCoinBtn-0.003f+0.020f), Screen.width*0.11f, Screen.width*0.1f), "Buy", textStyle);
		GUI.Label(new Rect(Screen.width*0.34f, Screen.height*(0.11f*currentCoinBtn+0.021f), Screen.width*0.11f, Screen.width*0.1f), "3 usd", priceStyle);
		
		// The title uses the local white textStyle instead of the red zagolovokLine, which sets
		// the premium row apart.
		GUI.Label(new Rect(Screen.height*0.20f, Screen.height*(currentCoinBtn*0.11f+0.020f+0.02f), 100f* k, 20f* k), "Real Deal", textStyle);
		GUI.Label(new Rect(Screen.height*0.20f, Screen.height*(currentCoinBtn*0.11f+0.065f+0.01f), 100f* k, 20f* k), "10 coins", textLine);
	 }
	
	/// <summary>
	/// Draws three 10-candy rows with action "buyCandy" and data "10/1", then a 50-candy row with
	/// "50/3". The price is shown as a small coin icon next to a number in place of a currency
	/// label.
	/// </summary>
	private void candyGui()
	{
		int nCoins = 3;	
		
		string buttonOrange = "btnSmallOrange";
		// Small coin icon used only as the price marker on the buy buttons.
		Texture textureCoinSmall = Resources.Load("Windows/coin", typeof(Texture)) as Texture;
		GUIStyle buyBtnCoinTextStyle = new GUIStyle();
			buyBtnCoinTextStyle.alignment = TextAnchor.MiddleCenter;
			buyBtnCoinTextStyle.fontSize = Mathf.RoundToInt(dy*k/2f);
			buyBtnCoinTextStyle.normal.textColor = new Color(255,255,255);
			buyBtnCoinTextStyle.font = playtime;
		for(int i = 0; i < nCoins; i++)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.01f, i*Screen.height*0.11f, windowWidth*453/466, 66* k), textureBarYourMesages);
			
			GUI.Label(new Rect(Screen.width*0.03f, Screen.height*(0.11f*i-0.005f), Screen.width*0.1f, Screen.width*0.1f), textureCandy);
			GUI.Label(new Rect(Screen.width*0.042f, Screen.height*(0.11f*i-0.005f), Screen.width*0.08f, Screen.width*0.08f), "10", numberLine);
			
			// The buy buttons sit at 0.40 of the width here, against 0.44 in coinsGui, so the coin
			// icon and price at 0.42 to 0.44 fall inside them.
			if(MyGUI.Button(new Rect(Screen.width*0.40f, Screen.height*(0.11f*i+0.010f), Screen.width*0.22f, Screen.width*0.10f), buttonOrange) && isSmallPopup == false)
			{
				Score.Instance.btnPush.Play();
				GameObject newPopup = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)),new Vector3(0,0,0),Quaternion.identity)as GameObject;
				newPopup.GetComponent<smallPopupScript>().InitPopup("Do you really want to buy 10 candies?", "Cancel", "Buy", "buyCandy", "10/1");
			}
			 
			GUI.Label(new Rect(Screen.width*0.42f, Screen.height*(0.11f*i+0.025f), Screen.width*0.05f, Screen.width*0.05f), textureCoinSmall);
			GUI.Label(new Rect(Screen.width*0.44f, Screen.height*(0.11f*i-0.003f), Screen.width*0.11f, Screen.width*0.1f), "1", buyBtnCoinTextStyle);
			
			GUI.Label(new Rect(Screen.height*0.20f, Screen.height*(i*0.11f+0.020f), 100f* k, 20f* k), "Sweet Pack", zagolovokLine);
			GUI.Label(new Rect(Screen.height*0.20f, Screen.height*(i*0.11f+0.065f), 100f* k, 20f* k), "10 marvelous candies", textLine);
		}
		
		GUIStyle textStyle2 = new GUIStyle();
			textStyle2.font = kavoon;
		    textStyle2.alignment = TextAnchor.MiddleCenter;
			textStyle2.fontSize = Mathf.RoundToInt(dy*k/3f);
			textStyle2.normal.textColor = new Color(255,255,255);
		Texture textureBar2 = Resources.Load("Windows/bar2Shop", typeof(Texture)) as Texture;
			
		int currentCoinBtn = nCoins;			
		GUI.DrawTexture(new Rect(Screen.width*0.01f, currentCoinBtn*Screen.height*0.11f, windowWidth*453/466, 78* k), textureBar2);
		
		GUI.Label(new Rect(Screen.width*0.03f, Screen.height*(0.11f*currentCoinBtn+0.015f), Screen.width*0.1f, Screen.width*0.1f), textureCandy);
		GUI.Label(new Rect(Screen.width*0.042f, Screen.height*(0.11f*currentCoinBtn+0.015f), Screen.width*0.08f, Screen.width*0.08f), "50", numberLine);
			
		if(MyGUI.Button(new Rect(Screen.width*0.40f, Screen.height*(0.11f*currentCoinBtn+0.028f), Screen.width*0.22f, Screen.width*0.1f), buttonOrange) && isSmallPopup == false)
		{
			Score.Instance.btnPush.Play();
			GameObject newPopup = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)),new Vector3(0,0,0),Quaternion.identity)as GameObject;
			newPopup.GetComponent<smallPopupScript>().InitPopup("Do you really want to buy 50 candies?", "Cancel", "Buy", "buyCandy", "50/3");
		}
		
		GUI.Label(new Rect(Screen.width*0.42f, Screen.height*(0.11f*currentCoinBtn+0.025f+0.020f), Screen.width*0.05f, Screen.width*0.05f), textureCoinSmall);
		GUI.Label(new Rect(Screen.width*0.44f, Screen.height*(0.11f*currentCoinBtn-0.003f+0.020f), Screen.width*0.11f, Screen.width*0.1f), "3", buyBtnCoinTextStyle);
		
		GUI.Label(new Rect(Screen.height*0.20f, Screen.height*(currentCoinBtn*0.11f+0.020f+0.02f), 100f* k, 20f* k), "Super Sweet Pack", textStyle2);
		GUI.Label(new Rect(Screen.height*0.20f, Screen.height*(currentCoinBtn*0.11f+0.065f+0.01f), 100f* k, 20f* k), "50 marvelous candies", textLine);
	 }
	 
	 /// <summary>
	 /// Draws one row offering full energy. On click it compares the current energy with
	 /// Score.Instance.maxEnergy before choosing which popup to open.
	 /// </summary>
	 private void energyGui()
	 {
		int nCoins = 1;	
		
		string buttonOrange = "btnSmallOrange";
		// This local candy icon replaces the field of the same name and marks the price in
		// candies.
		Texture textureCandy = Resources.Load("Windows/candy", typeof(Texture)) as Texture;
		GUIStyle buyBtnCoinTextStyle = new GUIStyle();
			buyBtnCoinTextStyle.alignment = TextAnchor.MiddleCenter;
			buyBtnCoinTextStyle.fontSize = Mathf.RoundToInt(dy*k/2f);
			buyBtnCoinTextStyle.normal.textColor = new Color(255,255,255);
			buyBtnCoinTextStyle.font = playtime;
		for(int i = 0; i < nCoins; i++)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.01f, i*Screen.height*0.11f, windowWidth*453/466, 66* k), textureBarYourMesages);
			
			GUI.Label(new Rect(Screen.width*0.03f, Screen.height*(0.11f*i-0.005f), Screen.width*0.1f, Screen.width*0.1f), textureEnergy);
			GUI.Label(new Rect(Screen.width*0.042f, Screen.height*(0.11f*i-0.005f), Screen.width*0.08f, Screen.width*0.08f), "full", numberLine);
			
			if(MyGUI.Button(new Rect(Screen.width*0.40f, Screen.height*(0.11f*i+0.010f), Screen.width*0.22f, Screen.width*0.10f), buttonOrange, false, 1, "") && isSmallPopup == false)
			{
				Score.Instance.btnPush.Play();
				// Only an exact match with maxEnergy counts as full. Full energy opens an
				// informational popup with action "fullEnergy"; anything else opens the
				// "buyEnergy" confirmation with data "20/5".
				if(Score.Instance._json["energy"].AsInt == Score.Instance.maxEnergy)
				{
					GameObject newPopup = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)),new Vector3(0,0,0),Quaternion.identity)as GameObject;
					newPopup.GetComponent<smallPopupScript>().InitPopup("You have already full energy!","OK","Buy Candies","fullEnergy", "");
				}
				else
				{
					GameObject newPopup = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)),new Vector3(0,0,0),Quaternion.identity)as GameObject;
					newPopup.GetComponent<smallPopupScript>().InitPopup("Do you really want refil energy?", "Cancel", "Buy", "buyEnergy", "20/5");
				}
			}
			
			GUI.Label(new Rect(Screen.width*0.42f, Screen.height*(0.11f*i+0.025f), Screen.width*0.05f, Screen.width*0.05f), textureCandy);
			GUI.Label(new Rect(Screen.width*0.44f, Screen.height*(0.11f*i-0.003f), Screen.width*0.11f, Screen.width*0.1f), "5", buyBtnCoinTextStyle);
			
			GUI.Label(new Rect(Screen.height*0.20f, Screen.height*(i*0.11f+0.020f), 100f* k, 20f* k), "Sweet Pack", zagolovokLine);
			GUI.Label(new Rect(Screen.height*0.20f, Screen.height*(i*0.11f+0.065f), 100f* k, 20f* k), "Get full energy", textLine);
		}
	 }
	 
	/// <summary>
	/// Unity can call this several times per frame, once per GUI event, and each call rebuilds the
	/// styles. A change in screen size therefore shows up on the next pass.
	/// </summary>
	private void OnGUI()
	{
		// Recomputed here as well, so the layout follows the current screen width even if Start
		// ran at another size.
		k = Screen.width/760.0f;
		windowWidth = 667f*k;
		windowHeight = 614f*k;

		numberLine.alignment = TextAnchor.LowerCenter;
		numberLine.fontSize = Mathf.RoundToInt(dy*k/3f);
		numberLine.normal.textColor = new Color(0,0,0);
		numberLine.font = playtime;
		
		textLine.alignment = TextAnchor.MiddleCenter;
		textLine.fontSize = Mathf.RoundToInt(dy*k/4f);
		textLine.normal.textColor = new Color(0,0,0);
		
		zagolovokLine.alignment = TextAnchor.MiddleCenter;
		zagolovokLine.fontSize = Mathf.RoundToInt(dy*k/2.5f);
		zagolovokLine.normal.textColor = new Color(255,0,0);
		zagolovokLine.font = kavoon;
		
		zagolovok.alignment = TextAnchor.UpperCenter;
		zagolovok.fontSize = Mathf.RoundToInt(dy*k/1.5f);
		zagolovok.normal.textColor = new Color(255,255,255);
		zagolovok.font = kavoon;
		
		text.alignment = TextAnchor.LowerRight;
		text.fontStyle = FontStyle.BoldAndItalic;
		text.fontSize = Mathf.RoundToInt(dy*k/4f);
		text.normal.textColor = new Color(00,00,50);
		
		buttonStyle.alignment = TextAnchor.MiddleCenter;
		buttonStyle.fontSize = Mathf.RoundToInt(dy*k/3f);
		buttonStyle.normal.textColor = new Color(255,255,255);
		buttonStyle.font = kavoon;
		
		buttonStyleSmall.alignment = TextAnchor.MiddleCenter;
		buttonStyleSmall.fontSize = Mathf.RoundToInt(dy*k/4f);
		buttonStyleSmall.normal.textColor = new Color(255,255,255);
		buttonStyleSmall.font = kavoon;
		
		AskFriendTimeLeft.alignment = TextAnchor.MiddleCenter;
		AskFriendTimeLeft.fontSize = Mathf.RoundToInt(dy*k/6.1f);
		AskFriendTimeLeft.normal.textColor = new Color(255,255,255);
		AskFriendTimeLeft.font = playtime;
		
		// Per-mode setup of the background, row bar texture, bottom button sprite name, and window
		// size in k units: 667x614 for messages and 466x529 for the shops. The bar texture is
		// reloaded on each pass.
		if(typeOfPopup == "messages")
		{
			textureBack0 = textureBack;
			textureBarYourMesages = Resources.Load("Windows/barYourMessages", typeof(Texture)) as Texture;
			buttonCollect = "btnGreen";
			windowWidth = 667f*k;
			windowHeight = 614f*k;
		}
		else if(typeOfPopup == "coins")
		{
			textureBack0 = textureBackCoins;
			textureBarYourMesages = Resources.Load("Windows/barShop", typeof(Texture)) as Texture;
			buttonCollect = "btnYellow";
			
			windowWidth = 466f*k;
			windowHeight = 529f*k;
		}
		else if(typeOfPopup == "candy")
		{
			textureBack0 = textureBackCandy;
			textureBarYourMesages = Resources.Load("Windows/barShop", typeof(Texture)) as Texture;
			buttonCollect = "btnPink";
			
			windowWidth = 466f*k;
			windowHeight = 529f*k;
		}
		else if(typeOfPopup == "energy")
		{
			textureBack0 = textureBackEnergy;
			textureBarYourMesages = Resources.Load("Windows/barShop", typeof(Texture)) as Texture;
			buttonCollect = "btnBlue";
			
			windowWidth = 466f*k;
			windowHeight = 529f*k;
		}
		
		// A fully transparent background colour hides the default box backgrounds of the controls
		// drawn after it.
		GUI.backgroundColor = new Color(0,0,0,0);
		// The window is centred horizontally and offset vertically by yMove. With k = 1 and a
		// 700-pixel height, the messages window top is (700-614)/2 + yMove, which is -957 at the
		// starting yMove of -1000.
		GUI.DrawTexture(new Rect((Screen.width - windowWidth)/2, (Screen.height - windowHeight)*0.5f+yMove,windowWidth,windowHeight), textureBack0);
		GUI.skin = GUISkinPopup;
		// A lower GUI.depth draws this script's GUI above scripts that use a higher depth.
		GUI.depth = -2;
		min = Mathf.Min(Screen.width, Screen.height);
		
		string zag = "Your Messages";
		
		// Scroll view x is (Screen.width - 636k + xCoins)/2, and its width is 636k + dxCoins. In
		// coins mode with k = 1 this gives x = (760-636+171)/2 = 147.5 and width = 636 - 15.2 =
		// 620.8. The content height is 0.11*Screen.height*nLines.
		scrollPosition = GUI.BeginScrollView(new Rect((Screen.width-636f*k+xCoins)/2, Screen.height*0.17f+yMove+yCoins, 636f*k + dxCoins, min*0.63f+dyCoins), scrollPosition, new Rect(0, 0, Screen.width*0.5f,Screen.height*0.11f*nLines));
		GUI.backgroundColor = new Color(255,0,0,0);
		
		
		 if(typeOfPopup == "messages")
		 {
			zag = "Your Messages";
			messagesGui(); 
		}
		else if(typeOfPopup == "coins")
		{
			zag = "More Coins";
			coinsGui();
		}
		
		else if(typeOfPopup == "candy")
		{
			zag = "More Candy";
			candyGui();
		}
		else if(typeOfPopup == "energy")
		{
			zag = "More Energy";
			energyGui();
		}
		
		GUI.EndScrollView();
		
		
		// The title spans the full screen width, centred by the zagolovok style, and moves with
		// both yMove and yCoins.
		GUI.Label(new Rect(0f, Screen.height*0.075f+yMove+yCoins, Screen.width, 100f* k), zag, zagolovok);
		
		// Uses plain GUI.Button rather than MyGUI. On click it destroys the one object that
		// FindGameObjectWithTag returns for "popup", if one exists.
		if(GUI.Button(new Rect(Screen.width*0.85f, -Screen.height*0.06f+yMove , Screen.width*0.2f, Screen.width*0.2f), buttonClose) && isSmallPopup == false)
		{
			Score.Instance.btnPush.Play();
			GameObject popup = GameObject.FindGameObjectWithTag("popup");
			if(popup != null)
			{
				Destroy(popup);
			}
		}
		
		
		// Every mode but coins gets a single centred OK button. Coins mode gets OK on the left and
		// Ask Friends on the right.
		if(typeOfPopup != "coins")
		{
			if(MyGUI.Button(new Rect(Screen.width*0.395f, Screen.height*0.82f+yMove-yCoins*0.3f, Screen.width*0.3f, Screen.height*0.1f), buttonCollect) && isSmallPopup == false)
			{
				Score.Instance.btnPush.Play();
				GameObject popup = GameObject.FindGameObjectWithTag("popup");
				if(popup != null)
				{
					Destroy(popup);
				}
				
			} 
			
			// Drawn after the button so the "Ok!" text appears over the button sprite.
			GUI.Label(new Rect(Screen.width*0.350f, Screen.height*0.82f+yMove-yCoins*0.3f, Screen.width*0.3f, Screen.height*0.1f), "Ok!", buttonStyle);
		}
		else
		{
			// The two bottom buttons share one y, with the left one at 0.22 and the right one at
			// 0.50 of the width. Each button sits 0.045 of the width to the right of its label
			// rectangle.
			float xPos1 = Screen.width*0.220f;
			float yPos = Screen.height*0.82f+yMove-yCoins*0.3f;
			
			float xPos2 = Screen.width*0.500f;
			float yPos2 = Screen.height*0.82f+yMove-yCoins*0.3f;
			
			if(MyGUI.Button(new Rect(xPos1+Screen.width*0.045f, yPos, Screen.width*0.3f, Screen.height*0.1f), buttonCollect) && isSmallPopup == false)
			{
				Score.Instance.btnPush.Play();
				GameObject popup = GameObject.FindGameObjectWithTag("popup");
				if(popup != null)
				{
					Destroy(popup);
				}
				
			} 
			

			GUI.Label(new Rect(xPos1, yPos, Screen.width*0.3f, Screen.height*0.1f), "Ok!", buttonStyle);
			
			// Ask Friends is active only when timeToRestoreAskFriend is exactly 0. Otherwise a
			// gray button is drawn, its result is ignored, and Score.Instance.timeToAskFriend() is
			// shown over a timer box.
			if(Score.Instance.timeToRestoreAskFriend == 0)
			{
				if(MyGUI.Button(new Rect(xPos2+Screen.width*0.045f, yPos2, Screen.width*0.3f, Screen.height*0.1f), buttonAskFriend) && isSmallPopup == false)
				{	
					Score.Instance.btnPush.Play();
					// Opens the friend selector through the component on the object tagged
					// "facebookBtn", then closes the popup in the same click.
					GameObject.FindWithTag("facebookBtn").GetComponent <facrbookBtnScript>().CallAppRequestAsFriendSelector();
					GameObject popup = GameObject.FindGameObjectWithTag("popup");
					if(popup != null)
					{
						Destroy(popup);
					}
				} 
				
				GUI.Label(new Rect(xPos2,yPos2, Screen.width*0.3f, Screen.height*0.1f), "Ask Friends!", buttonStyleSmall);
			}
			else
			{
				MyGUI.Button(new Rect(xPos2+Screen.width*0.055f, yPos2, Screen.width*0.3f, Screen.height*0.1f), buttonAskFriendDisable);
				// This changes the shared buttonStyleSmall. The reset to dy*k/4 at the start of
				// OnGUI undoes it, so only labels drawn after this line in the same pass use the
				// smaller size.
				buttonStyleSmall.fontSize = Mathf.RoundToInt(dy*k/4.5f);
				GUI.Label(new Rect(xPos2-Screen.width*0.01f, yPos2, Screen.width*0.3f, Screen.height*0.1f), "Ask Friends!", buttonStyleSmall);
				GUI.Label(new Rect(xPos2+Screen.width*0.22f,yPos2+Screen.height*0.033f, Screen.width*0.04f, Screen.height*0.04f), labelAskFriendTimeBack);
				GUI.Label(new Rect(xPos2+Screen.width*0.22f,yPos2+Screen.height*0.033f, Screen.width*0.04f, Screen.height*0.035f), Score.Instance.timeToAskFriend(), AskFriendTimeLeft);
			}
		}
	}
	
	/// <summary>
	/// Loads the fonts and textures once. In messages mode it sizes the per-sender arrays to gifts
	/// plus asks and decides whether the slide-in can start right away.
	/// </summary>
	void Start()
	{
		k = Screen.width/760.0f;
		playtime = Resources.Load("font/playtime", typeof(Font)) as Font;
		kavoon = Resources.Load("font/Kavoon-Regular", typeof(Font)) as Font;
		
		Score.Instance.debuginfo+="popup start 1 \n";
		aTextureFrame = Resources.Load("frame", typeof(Texture)) as Texture;
		textureBarYourMesages = Resources.Load("Windows/barYourMessages", typeof(Texture)) as Texture;
		buttonClose = Resources.Load("Windows/exit", typeof(Texture)) as Texture;
		textureBack = Resources.Load("Windows/backgroundYourMessages", typeof(Texture)) as Texture;
		textureBackCoins = Resources.Load("Windows/backgroundMoreCoins", typeof(Texture)) as Texture;		
		textureBackCandy = Resources.Load("Windows/backgroundMoreCandy", typeof(Texture)) as Texture;	
		textureBackEnergy = Resources.Load("Windows/backgroundMoreEnergy", typeof(Texture)) as Texture;
		
		buttonCollect = "btnGreen";
		
		buttonAskFriend = "btnGreen";
		buttonAskFriendDisable = "btnGray";
		
		labelAskFriendTimeBack = Resources.Load("LevelSelect/timerBox", typeof(Texture)) as Texture;
		
		textureCoin = Resources.Load("Windows/coinNumber", typeof(Texture)) as Texture;
		textureCandy = Resources.Load("Windows/candyNumber", typeof(Texture)) as Texture;
		textureEnergy = Resources.Load("Windows/energyNumber", typeof(Texture)) as Texture;
		
		textureArrowR = Resources.Load("Windows/arrowYourMessagesR", typeof(Texture)) as Texture;
		textureArrowL = Resources.Load("Windows/arrowYourMessagesL", typeof(Texture)) as Texture;
	
		if(typeOfPopup == "messages")
		{
			int nGifts = Score.Instance._jsonOpen["gifts"]["count"].AsInt;
			int nAsks = Score.Instance._jsonOpen["asks"]["count"].AsInt;
			
			aTexture = new Texture[nGifts+nAsks];
			aName = new string[nGifts+nAsks];
			Score.Instance.debuginfo+="popup start 2 & "+nGifts+" "+nAsks+" \n";
			if(nGifts + nAsks > 0)
			{	
				Score.Instance.debuginfo+="popup start 3 "+(string)Score.Instance._jsonOpen["gifts"]["id"][loadedSendersPictures]+"\n";
				// Only the slot at index loadedSendersPictures receives the "pool" texture here.
				// Every other slot keeps its array default.
				aTexture[loadedSendersPictures] = Resources.Load("pool", typeof(Texture)) as Texture;
				Score.Instance.debuginfo=string.Empty;
			}
			else
			{
				// With no messages there is nothing to wait for, so the slide-in may start on the
				// next Update.
				texturesLoaded = true;
			}
		}
		else
		{
			texturesLoaded = true;
		}
	}
	
	/// <summary>
	/// Stores the new mode, which OnGUI reads on its next pass, and sets the scroll-view offsets
	/// for shop modes. With k = 1 and a 700-pixel height, coins mode gives xCoins 171, yCoins 35,
	/// dxCoins -15.2 and dyCoins -38.5. Messages mode leaves the offsets as they were.
	/// </summary>
	public void ChangeTypeOfPopup(string _typeOfPopup)
	{
		k = Screen.width/760.0f;
		this.typeOfPopup = _typeOfPopup;
		if(_typeOfPopup == "messages")
		{
			
		}
		else if( _typeOfPopup == "coins")
		{
			this.xCoins = 171*k;
			this.yCoins = Screen.height*0.05f;
			
			this.dxCoins = -Screen.width*0.02f;
			this.dyCoins = -Screen.height*0.055f;
		}
		else if( _typeOfPopup == "candy")
		{
			this.xCoins = 168*k;
			this.yCoins = Screen.height*0.05f;
			
			this.dxCoins = -Screen.width*0.02f;
			this.dyCoins = -Screen.height*0.055f;
		}
		else if( _typeOfPopup == "energy")
		{
			this.xCoins = 168*k;
			this.yCoins = Screen.height*0.05f;
			
			this.dxCoins = -Screen.width*0.02f;
			this.dyCoins = -Screen.height*0.055f;
		}
	}
	
	void Update()
	{
		// Rechecked every frame, so closing the confirm popup re-enables the buttons on the next
		// frame.
		GameObject smallPopup = GameObject.FindGameObjectWithTag("smallPopup");
		if(smallPopup != null)
		{
			isSmallPopup = true;
		}
		else
		{
			isSmallPopup = false;
		}
		
		//Touch
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);	
		
		if(Physics.Raycast(ray)){
				// The bool overload above only tests for a hit, so this second call is the one
				// that fills hit with the contact point.
				Physics.Raycast(ray.origin, ray.direction, out hit);
			if(hit.collider.name == gameObject.name)
			{
				if(Input.GetMouseButtonDown(0))
				{
					isMoving = true;		
				}
				if(Input.GetMouseButtonUp(0))
				{
					isMoving = false;
				}
				if(isMoving)
				{
	              // Scroll y moves by three times the world-space change in the hit point's y.
	              // With prevY 1.0 and a new y of 1.2, the result is scroll.y -= (1.0 - 1.2)*3, so
	              // scroll.y grows by 0.6.
	              scrollPosition.y -= (prevY - hit.point.y)*3f;
	          	}
	          	// prevY is tracked whenever the ray is over this object, even when not dragging.
	          	// The first drag frame therefore measures from a recent point instead of jumping.
	          	if(hit.point.y != prevY)
	          	{
	          		prevY = hit.point.y;
	          	}
	         }
	         else{
	         	// Moving the pointer off this object, or off every collider, ends the drag even if
	         	// the button is still held.
	         	isMoving = false;
	         }
	    }
	    else
	    {
	         isMoving = false;
	    }
		
		if(texturesLoaded)
		{
			// In scene index 0 this clears the loading flag on the main camera's levelSelect, and
			// it repeats on every frame of the slide.
			if(Application.loadedLevel == 0)
			{
				GameObject.FindWithTag("MainCamera").GetComponent<levelSelect>().isLoading = false;
			}
			// yMove rises by 40 per frame until it is within 3 of zero. From -1000 it reaches
			// exactly 0 after 25 frames, and then texturesLoaded is cleared to stop the slide.
			if(Mathf.Abs(yMove) > 3.0f)
			{
				yMove += 40;
			}
			else
			{
				texturesLoaded = false;
			}
		}
	}
}
