/*
 * Reacts to a 2D collision with an object tagged pers by flagging a win on the PrefabLevel
 * mainClass component and playing a win sequence. Start prepares iTween on the win effect objects
 * that the sequence later looks up by name. For the object named PersBlue, both win effects are
 * moved, renamed and tweened. Every win then slides preWin in, plays two sounds and calls Win.
 */
using UnityEngine;

public class BallTaps : MonoBehaviour {
    private bool win;
    public GameObject winpad;

    void  Start() {
        iTween.Init(GameObject.Find("PersRedWin"));
        iTween.Init(GameObject.Find("PersBlueWin"));
        iTween.Init(GameObject.Find("PersRedWin").transform.FindChild("GameObject").gameObject);
        iTween.Init(GameObject.Find("PersBlueWin").transform.FindChild("GameObject").gameObject);
        iTween.Init(GameObject.Find("preWin"));
    }
    void  Update() {
    }
    void  OnCollisionEnter2D(Collision2D myCollision) {
        // The isLose check keeps a collision after a loss from also setting isWin.
        if (myCollision.gameObject.tag == "pers" && !(GameObject.Find("PrefabLevel").GetComponent<mainClass>().isLose)) {
            GameObject.Find("PrefabLevel").GetComponent<mainClass>().isWin = true;
            AfterPersCollision(myCollision.gameObject.transform);
        }
    }
    void  AfterPersCollision(Transform tr) {
        if (gameObject.name == "PersBlue") {
            // The passed transform is replaced, so the red character is used whatever was hit.
            tr = GameObject.Find("PersRed").transform;
            // Destroy takes effect at the end of the frame, so transform.position below still
            // reads this object's position.
            GameObject.Destroy(gameObject);
            GameObject preEffect = GameObject.Find("PersRedWin");
            preEffect.transform.position = tr.position;
            // Renaming frees the name PersRedWin, which the blue effect takes a few lines below.
            preEffect.name = "PersBlueWin1";
            Vector3 tempVectorR = new Vector3(-69f, 165f, -200f);
            // Tween duration is scaled by Time.timeScale, and on completion iTween sends Destr to
            // preEffect rather than to this component.
            iTween.MoveTo(preEffect, iTween.Hash("position", tempVectorR, "time", Time.timeScale * 1f, "oncomplete", "Destr", "oncompletetarget", preEffect, "easetype", iTween.EaseType.easeInOutSine));
            GameObject vytaskaAnimationSpriteR = preEffect.transform.FindChild("GameObject").gameObject;
            iTween.ScaleTo(vytaskaAnimationSpriteR, new Vector3(73.200005f, 73.200005f, 73.200005f), Time.timeScale * 1f);
            GameObject.Destroy(tr.gameObject);
            
            GameObject preEffect1 = GameObject.Find("PersBlueWin");
            preEffect1.transform.position = transform.position;
            preEffect1.name = "PersRedWin";
            Vector3 tempVectorR1 = new Vector3(66f, 172f, -200f);
            iTween.MoveTo(preEffect1, iTween.Hash("position", tempVectorR1, "time", Time.timeScale * 1f, "oncomplete", "Destr", "oncompletetarget", preEffect1, "easetype", iTween.EaseType.easeInOutSine));
            GameObject vytaskaAnimationSpriteR1 = preEffect1.transform.FindChild("GameObject").gameObject;
            iTween.ScaleTo(vytaskaAnimationSpriteR1, new Vector3(84f, 84f, 73.200005f), Time.timeScale * 1f);
        }
        
        GameObject pre = GameObject.Find("preWin");
        Score.Instance.happy_high.Play().Delay(0.1f);
        Score.Instance.happy_low.Play().Delay(0.5f);
        iTween.MoveTo(pre, iTween.Hash("position", new Vector3(0f, 250f, -300f), "time", Time.timeScale * 0.3f, "easetype", iTween.EaseType.easeInOutSine));
        GameObject.Find("PrefabLevel").GetComponent<mainClass>().Win();
    }
    /// <summary>
    /// Runs on whichever object receives the Destr message, and destroys that object after placing
    /// and starting WinAnimation.
    /// </summary>
    void  Destr() {
        GameObject winAnimation = GameObject.Find("WinAnimation");
        winAnimation.transform.position = new Vector3(0, 200f, -680f);
        winAnimation.GetComponent<OTAnimatingSprite>().Play(0, 0);
        winAnimation.transform.GetComponent<OTSprite>().position = winAnimation.transform.position;
        winAnimation.transform.GetComponent<OTSprite>().depth = -680;
        GameObject.Destroy(gameObject);
    }
}
