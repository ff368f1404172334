/*
 * Animates the character inside a ball by choosing sprite frames from the ball's rotation and by
 * queuing named clips. Update reads the grandparent body's rotation and velocity, moves
 * stateOfPers between 1 (standing) and 2 (rolling), turns and slows the body, writes frameName and
 * puts the next clip name in newAnimation. FixedUpdate consumes that queue, plays the clip and
 * records it in prevAnimation. The name "_preRolling" means preRolling played backward after a
 * wait. OnAnimationFinish, registered in Start, reopens animationIsFinish; after a reaction clip
 * it clears the contact and, for a spike, shows the wait screen.
 */
using System;
using UnityEngine;

public class persAnimationNew : MonoBehaviour {

    public OTAnimatingSprite mySprite;

    public enum anim {
        stand1, stand2, stand3, preRolling, rolling, rollingBlink, getStars, preFlight, flight, fail
    }

    public anim currentAnimation; 

    public enum direction {
        left, right
    }

    public enum state {
        staing, rolling, flying
    }

    public state stat;

    public ballCollision.collideWith anotherBody;

    private bool animationIsFinish = true;
    private bool animationExtraIsFinish = true;
    private int numberOfTouches = 0; 

    private float prevYcoord;
    private float deltaY;
    private float prevSpeed;

    float minRotation = 0.2f;

	// Use this for initialization
	void Start () {
        mySprite = GetComponent<OTAnimatingSprite>();
        mySprite.onAnimationFinish = OnAnimationFinish;
        // The first clip is queued rather than played, so FixedUpdate starts stand1.
        newAnimation = "stand1";
        stat = state.staing;
	}
	
    string debugText = "";
    int counter;
    float startAngl;
    /// <summary>
    /// Counts stand1 replays while standing; past 15, a random sound may play. It resets whenever
    /// the rolling test passes.
    /// </summary>
    int timeOfStay;

    /// <summary>
    /// Damped oscillation 2·a·cos(7.6t)/(2+(7.6t)²); at t 0 it returns the start angle a, and the
    /// swing shrinks as t grows.
    /// </summary>
    float func(float _anglStart, float _time) {
        float angl = (_anglStart * 2 * Mathf.Cos((_time) * 7.6f )) / (2 + Mathf.Pow((_time) * 7.6f, 2)); 
        return angl;
    } 
    
    int animationsWithoutBlink;

    /// <summary>
    /// Pending clip name for FixedUpdate; an empty string means nothing is queued.
    /// </summary>
    string newAnimation = "";
    /// <summary>
    /// Last clip FixedUpdate actually played; Update checks it to tell whether the figure has
    /// settled into standing.
    /// </summary>
    string prevAnimation = "";
    /// <summary>
    /// New pers in motion
    /// 1 - stand: can play preRolling or rolling
	///     preRolling - can play rolling
    /// 2 - rolling: can play stand1
    /// </summary>
    int stateOfPers = 1;
    /// <summary>
    /// Fixed steps waited so far before a queued "_preRolling" plays; reset after every play.
    /// </summary>
    int changeState;
    void FixedUpdate() { 
        if (newAnimation != string.Empty) {
            // A queued preRolling right after rolling becomes rolling, so the lead-in does not
            // replay mid roll; the new name plays on the next fixed step.
            if (newAnimation == "preRolling" && prevAnimation == "rolling") {
                newAnimation = "rolling";
            }
            else { 
                // Any other name plays at once; the backward lead-in waits until changeState
                // passes 15, so at least 16 fixed steps.
                if (changeState > 15 || (newAnimation != "_preRolling")) {

                    if (newAnimation == "_preRolling") {
                        // The backward clip clears animationIsFinish, so Update's standing branch
                        // waits for its finish callback.
                        mySprite.PlayBackward("preRolling");
                        animationIsFinish = false;
                    } else { 
                        mySprite.Play(newAnimation);
                    }
                    prevAnimation = newAnimation;
                    newAnimation = string.Empty;
                    changeState = 0;
                } else {
                    changeState++;
                }
            }
        }
    }
    int movePersBottom;
    Transform anotherPers;
    void Update () {
        
        if(counter > 0) counter--;

        // Non-null when the body has a parent; then both roll branches are skipped and the body is
        // only turned upright at the end.
        Transform holderTrans = transform.parent.parent.transform.parent;
        transform.localScale = new Vector3(1,1,1);
        Transform persTrans = transform.parent.parent.transform;
        // Becomes the per-frame turn toward 0 degrees: -1 for z up to 180, 1 above, 0 within 2
        // degrees of upright.
        float turnBidirectional = transform.parent.parent.transform.rotation.eulerAngles.z;
        if (turnBidirectional <= 180) {
            turnBidirectional = -1;
        } else { 
            turnBidirectional = 1;
        }

        if ((transform.parent.parent.transform.rotation.eulerAngles.z < 2) || (transform.parent.parent.transform.rotation.eulerAngles.z > 358)) {
            turnBidirectional = 0;   
        }

        // True unless sideways speed fell below 80 percent of last frame's; e.g. 10 then 7.9 gives
        // false, since 7.9 < 8.
        bool isTurnInCurrentDirrection = (prevSpeed * 0.8f < Mathf.Abs(persTrans.rigidbody2D.velocity.x)) ? true: false;

        float currAngl = transform.parent.parent.transform.rotation.eulerAngles.z;
        if (currAngl > 360) currAngl = currAngl - 360;
        if (currAngl < 0) currAngl = currAngl + 360;

        // Maps angle to frame 8..72 at 5.5384617 degrees per frame: 0 gives 8, 90 gives
        // floor(16.25 + 8) = 24, and 355 gives 72.
        float frameAnimCalc = currAngl / 5.5384617f;
        int frameAnim = Mathf.FloorToInt(frameAnimCalc + 8f);

        // Rolling holds while the body is free and moves sideways at 3 or more, has speed of at
        // least 46 (0.2 × 230), or is tilted to frames 10..70, about 11 to 349 degrees.
        if (holderTrans == null && (Mathf.Abs(persTrans.rigidbody2D.velocity.x) >= 3 || (persTrans.rigidbody2D.velocity.magnitude >= minRotation * 230f || (frameAnim >= 10 && frameAnim <= 70)))) {
            timeOfStay = 0;
            // Leaving standing queues preRolling and holds back frame stepping until its finish
            // callback.
            if (stateOfPers == 1) {
                stateOfPers = 2;
                newAnimation = "preRolling";
                counter =  Mathf.RoundToInt (Mathf.Abs( transform.parent.parent.transform.rotation.eulerAngles.z));
                animationIsFinish = false;
            }
            // After preRolling ends, frames follow the angle; steady sideways motion under 20 and
            // total speed under 46 add a 5-degree turn toward upright.
            if (animationIsFinish == true && stateOfPers == 2) {

                if (isTurnInCurrentDirrection && Mathf.Abs(persTrans.rigidbody2D.velocity.x) < 20) {
                    if (persTrans.rigidbody2D.velocity.magnitude < minRotation * 230f) {
                        turnBidirectional *= 5f;
                    } else {
                        turnBidirectional = 0;
                    }
                } else {
                    turnBidirectional = 0;
                }
                
                // Fast sideways motion on the flat (vy under 1) loses about 1 percent of linear
                // and angular speed per frame.
                if(Mathf.Abs(persTrans.rigidbody2D.velocity.x) >10f ){
                    if(Mathf.Abs(persTrans.rigidbody2D.velocity.y) < 1f ){
                         persTrans.rigidbody2D.angularVelocity = persTrans.rigidbody2D.angularVelocity / 1.01f; 
                        
                        persTrans.rigidbody2D.velocity = new Vector2(persTrans.rigidbody2D.velocity.x / 1.01f, persTrans.rigidbody2D.velocity.y / 1.01f);
                    }
                }

                transform.parent.parent.transform.Rotate (0 ,0 ,turnBidirectional);
                string numberForName = string.Empty; 
                // The angle is reread after Rotate so the frame shows this frame's turn.
                currAngl = transform.parent.parent.transform.rotation.eulerAngles.z;
                if (currAngl > 360) currAngl = currAngl - 360;
                if (currAngl < 0) currAngl = currAngl + 360;

                frameAnimCalc = currAngl / 5.5384617f;
                frameAnim = Mathf.FloorToInt(frameAnimCalc + 8f);

                // Pads to two digits, e.g. 8 gives "08", so the frame names keep a fixed width.
                if (frameAnim < 10) {
                    numberForName = "0" + frameAnim.ToString();
                } else { 
                    numberForName = frameAnim.ToString();
                }
                
                newAnimation = "rolling";
                mySprite.frameName = "AnimationCharacters_InsideBalls_000" + numberForName; 
            } 
        } else if (stateOfPers == 2 && holderTrans == null) { 
            if (isTurnInCurrentDirrection && Mathf.Abs(persTrans.rigidbody2D.velocity.x) < 20) {
                if (persTrans.rigidbody2D.velocity.magnitude < minRotation * 230f) {
                    turnBidirectional *= 5f;
                    persTrans.rigidbody2D.angularVelocity = persTrans.rigidbody2D.angularVelocity / 3f;
                            persTrans.rigidbody2D.velocity = new Vector2(persTrans.rigidbody2D.velocity.x / 3f, persTrans.rigidbody2D.velocity.y / 3f);
                } else {
                    turnBidirectional = 0;
                }
            } else {
                turnBidirectional = 0;
            }

            transform.parent.parent.transform.Rotate (0 ,0 ,turnBidirectional);
            string numberForName = string.Empty; 
            currAngl = transform.parent.parent.transform.rotation.eulerAngles.z;
            if (currAngl > 360) currAngl = currAngl - 360;
            if (currAngl < 0) currAngl = currAngl + 360;

            frameAnimCalc = currAngl / 5.5384617f;
            frameAnim = Mathf.FloorToInt(frameAnimCalc + 8f);

            if (frameAnim < 10) {
                numberForName = "0" + frameAnim.ToString();
            } else { 
                numberForName = frameAnim.ToString();
            }
                    
            mySprite.frameName = "AnimationCharacters_InsideBalls_000" + numberForName;
            // Low in the scene (y under 50) with spin under 17, the body is stopped outright.
            if (persTrans.position.y < 50 && Mathf.Abs(persTrans.rigidbody2D.angularVelocity) < 17) {
                persTrans.rigidbody2D.angularVelocity = 0;
                persTrans.rigidbody2D.velocity = new Vector2(0f, 0f);
            }

            // Near upright (frame under 10 or over 70) and still: back to standing, queue the
            // backward lead-in and, with a 4 in 9 chance (Range 1..9 above 5), play a laugh chosen
            // by the object name.
            if(frameAnim < 10 || frameAnim > 70) { 
                if (persTrans.rigidbody2D.velocity.magnitude < 1f && Mathf.Abs(persTrans.rigidbody2D.angularVelocity) < 1) {
                    stateOfPers = 1;
                    turnBidirectional = 0f;
                    newAnimation = "_preRolling";
                    if (UnityEngine.Random.Range(1, 10) > 5) {
                        if (transform.parent.parent.gameObject.name == "PersRed"){
                            Score.Instance.laugh_high_1.Play ();
                        }else {        
                            Score.Instance.laugh_low.Play ();
                        }
                    }
                    animationIsFinish = false;
                }
            }       

        } else if(animationIsFinish) {
            if (prevAnimation == "_preRolling" || prevAnimation == "stand1") {
                timeOfStay++;
                newAnimation = "stand1";
                stateOfPers = 1;
                animationIsFinish = false;
                if (timeOfStay > 15) {
                    // Past 15 replays, each has a 4 in 49 chance of a sound; for the non-red
                    // character that is sad_low 5 times in 9, otherwise laugh_low.
                    if (UnityEngine.Random.Range(1, 50) < 5) {
                        if (transform.parent.parent.gameObject.name == "PersRed"){
                            Score.Instance.sad_high.Play ();
                        }else {
                            if (UnityEngine.Random.Range(1, 10) > 4) {
                                Score.Instance.sad_low.Play ();
                            } else {        
                                Score.Instance.laugh_low.Play ();
                            }
                        }
                    }
                }
            }
        }

        // A held body is only turned one degree per frame toward upright.
        if (holderTrans != null) {
            turnBidirectional = transform.parent.parent.transform.rotation.eulerAngles.z;
            if (turnBidirectional <= 180) {
                turnBidirectional = -1;
            } else { 
                turnBidirectional = 1;
            }

            if ((transform.parent.parent.transform.rotation.eulerAngles.z < 2) || (transform.parent.parent.transform.rotation.eulerAngles.z > 358)) {
                turnBidirectional = 0;   
            }
            
            transform.parent.parent.transform.Rotate (0 ,0 ,turnBidirectional);
        }
	    // Stored for the next frame's braking test.
	    prevSpeed = Mathf.Abs(persTrans.rigidbody2D.velocity.x);
		
    }

    public void OnAnimationFinish(OTObject owner)
    { 
        // Reopens animationIsFinish; a pending reaction flag is reset, a spike contact shows the
        // wait screen for the current level, and the contact is cleared.
        animationIsFinish = true;
        if (!animationExtraIsFinish) {
            animationExtraIsFinish = true;
            if(anotherBody == ballCollision.collideWith.spike) {
                GameObject.FindGameObjectWithTag("waitScreen").GetComponent<waitScreen>().Appear(Application.loadedLevel);
            } 
            transform.parent.transform.parent.GetComponent<ballCollision>().anotherBody = ballCollision.collideWith.nothing;
        }
    }
}
