/*
 * Handles a tap on a shop offer by picking a popup prefab from the currencies given and received.
 * Money trades instead go to the in-app purchase component on the loading object. For PopBuy and
 * PopOpenLocation, it walks the popup's direct children. It fills the icon child's texts and
 * image, and copies the trade fields into the btnConfirmBuy component of each child whose name
 * contains btnBuy, with the currencies turned into strings.
 */
using UnityEngine;

public class btnBuy : MonoBehaviour {
public float youGave = 0;
public int youGot = 0;
public curency youGaveCurency = curency.candy;
public curency youGotCurency = curency.energy;
public enum curency{
coin,
energy,
candy,
money,
location
}

public string inAppID = string.Empty;
	void OnTap () {
		string popPrefab = "PopBuy";
		// Receiving a location selects PopOpenLocation, but a money price below still overrides
		// it.
		if (youGotCurency == curency.location)
			popPrefab = "PopOpenLocation";

		if (youGaveCurency == curency.money) {
			popPrefab = "money"; 
			// Money trades spawn no popup, and the purchase runs only when inAppID is set.
			if (inAppID != string.Empty)
			GameObject.Find("loading").GetComponent<inapppurchace>().buy(inAppID);

		} else {
			GameObject popBuy = Instantiate(Resources.Load("PopPrefabs/"+popPrefab, typeof(GameObject)), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			popBuy.transform.position = new Vector3(0, 0, -201);
			if (popPrefab == "PopBuy"){
				for(int t = 0;t < popBuy.transform.childCount; t++){
					if (popBuy.transform.GetChild(t).name.Contains("icon")){
						if (youGaveCurency == curency.money){
							popBuy.transform.GetChild(t).FindChild("text1").GetComponent<TextMesh>().text=youGot.ToString()+" "+youGotCurency.ToString()+" for";
							if (youGot == -1){
								popBuy.transform.GetChild(t).position+=new Vector3(30,0,0);
								popBuy.transform.GetChild(t).FindChild("text1").GetComponent<TextMesh>().text="unlimited energy for";
							}
						}
						else if (this.youGaveCurency == curency.coin){
							popBuy.transform.GetChild(t).GetComponent<OTSprite>().image=Resources.Load("Phone Interface/Windows/coin", typeof(Texture2D)) as Texture2D;

							popBuy.transform.GetChild(t).FindChild("text1").GetComponent<TextMesh>().text="full energy for";
							// A youGot of -1 marks unlimited energy: the label text changes and
							// the icon shifts 30 units right.
							if (youGot == -1){
								popBuy.transform.GetChild(t).position+=new Vector3(30,0,0);
								popBuy.transform.GetChild(t).FindChild("text1").GetComponent<TextMesh>().text="unlimited energy for";
							}
						}
						// The price shown is always youGave, whatever the currency.
						popBuy.transform.GetChild(t).FindChild("text2").GetComponent<TextMesh>().text = youGave.ToString();
					}
					else if (popBuy.transform.GetChild(t).name.Contains("btnBuy")){
						popBuy.transform.GetChild(t).GetComponent<btnConfirmBuy>().youGot = youGot;
						popBuy.transform.GetChild(t).GetComponent<btnConfirmBuy>().youGave = youGave;
						popBuy.transform.GetChild(t).GetComponent<btnConfirmBuy>().youGaveCurency = youGaveCurency.ToString();
						popBuy.transform.GetChild(t).GetComponent<btnConfirmBuy>().youGotCurency = youGotCurency.ToString();
					}
				}
			} else if (popPrefab == "PopOpenLocation"){
				// Location popups get only the price text, and their icon image and first label
				// stay as in the prefab.
				for(int t = 0;t < popBuy.transform.childCount; t++){
					if (popBuy.transform.GetChild(t).name.Contains("icon")){
						popBuy.transform.GetChild(t).FindChild("text2").GetComponent<TextMesh>().text = youGave.ToString();
					}
					else if (popBuy.transform.GetChild(t).name.Contains("btnBuy")){
						popBuy.transform.GetChild(t).GetComponent<btnConfirmBuy>().youGot = youGot;
						popBuy.transform.GetChild(t).GetComponent<btnConfirmBuy>().youGave = youGave;
						popBuy.transform.GetChild(t).GetComponent<btnConfirmBuy>().youGaveCurency = youGaveCurency.ToString();
						popBuy.transform.GetChild(t).GetComponent<btnConfirmBuy>().youGotCurency = youGotCurency.ToString();
					}
				}
			}
		}

	}
}
