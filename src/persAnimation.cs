/*
 * Picks the character sprite's animation each frame from the physics of the body two levels up.
 * Update reads that body's rigidbody, plus the contact count and contact kind from its
 * ballCollision. It then walks an if/else chain that plays a clip and moves stat between staing,
 * rolling and flying. Three flags hold back new clips until the sprite calls OnAnimationFinish,
 * which Start registers. That callback reopens the flags, clears a spike or present contact on
 * ballCollision and resets angular drag to 2.
 */
using UnityEngine;

public class persAnimation : MonoBehaviour {

    public OTAnimatingSprite mySprite;

    public enum anim {
        stand1, stand2, stand3, preRolling, rolling, rollingBlink, getStars, preFlight, flight, fail
    }

    /// <summary>
    /// Set alongside each Play call; the spike and present reactions record rolling even though
    /// they play pain and getStar.
    /// </summary>
    public anim currentAnimation; 

    public enum direction {
        left, right
    }

    public enum state {
        staing, rolling, flying
    }

    public state stat;

    public ballCollision.collideWith anotherBody;

    /// <summary>
    /// Cleared when a one-off clip (preRolling, preFlight or backward preRolling) starts, so the
    /// rolling and flight loops wait until that clip ends.
    /// </summary>
    private bool animationIsFinish = true;

    /// <summary>
    /// Cleared when a looped clip (rolling, stand1 or flight) starts, so its branch does not call
    /// Play again every frame; OnAnimationFinish sets it back.
    /// </summary>
    private bool animationIsFinishStandRolling = true;
    /// <summary>
    /// Lets each spike or present contact play its reaction clip once; OnAnimationFinish resets it
    /// and the contact kind together.
    /// </summary>
    private bool animationExtraIsFinish = true;
    private int numberOfTouches = 0; 

    /// <summary>
    /// Grandparent y from the previous frame; e.g. 100 then 100.7 gives deltaY 0.7, above the 0.5
    /// used as upward motion.
    /// </summary>
    private float prevYcoord;

    private float deltaY;

    /// <summary>
    /// Set to 1 when rolling stops; while 1, Update moves the persBottom child down 0.1 per frame
    /// until its local y is below -13.
    /// </summary>
    private int movePersBottom;

    /// <summary>
    /// Spin threshold: angular velocity above 0.2 counts as turning, and the rest checks use at
    /// most the same value.
    /// </summary>
    float minRotation = 0.2f;

	// Use this for initialization
	void Start () {
        mySprite = GetComponent<OTAnimatingSprite>();
        // Hooks the sprite's finish callback so the flags below reopen when a clip ends.
        mySprite.onAnimationFinish = OnAnimationFinish;
        mySprite.Play("stand1");
        stat = state.staing;
	}
	
	// Update is called once per frame
	void Update () {
        Transform persTrans = transform.parent.parent.transform;
        numberOfTouches = transform.parent.parent.GetComponent<ballCollision>().nColl;
        deltaY = persTrans.position.y - prevYcoord;
        // Below y 32 the body is treated as having two contacts, which lets the stop and stand
        // branches fire even if nColl is lower.
        if ((persTrans.position.y < 32f) ) {
            numberOfTouches = 2;
        }

        anotherBody = transform.parent.parent.GetComponent<ballCollision>().anotherBody;

        // The first matching test wins each frame, so starting a roll is checked before
        // continuing, stopping, standing and flight.
        if (anotherBody == ballCollision.collideWith.nothing) {
            // Starts rolling from standing or flying when the body spins, rises while slow, or
            // falls faster than 10, but not while launching upward at 40 or more.
            if ((Mathf.Abs(persTrans.rigidbody2D.angularVelocity) > minRotation * 1f || ((deltaY > 0.5 && persTrans.rigidbody2D.velocity.y < 3f) || persTrans.rigidbody2D.velocity.y < -10f))
                && persTrans.rigidbody2D.velocity.y < 40f
                && (stat == state.staing || stat == state.flying)) {
                currentAnimation = anim.preRolling;
                stat = state.rolling;
                mySprite.Play("preRolling");
                animationIsFinish = false;
                print("preRolling");
            } else if ((Mathf.Abs(persTrans.rigidbody2D.angularVelocity)> minRotation*1f || deltaY >0.5 || persTrans.rigidbody2D.velocity.y < 3f)
                && stat ==state.rolling && animationIsFinish && animationIsFinishStandRolling) {
                currentAnimation = anim.rolling;
                stat = state.rolling;
                mySprite.Play("rolling");
                animationIsFinishStandRolling = false;
                print("rolling");
            } else if (deltaY < 0.5
                && Mathf.Abs(persTrans.rigidbody2D.velocity.x) < 1f && numberOfTouches > 1 && Mathf.Abs(persTrans.rigidbody2D.angularVelocity) <= minRotation && stat == state.rolling) {
                currentAnimation = anim.rolling;
                stat = state.staing;
                mySprite.PlayOnceBackward("preRolling");
                Quaternion rot = Quaternion.identity; persTrans.rotation = rot;
                transform.parent.transform.rotation = rot;
                transform.rotation = rot;
                animationIsFinish = false;
                persTrans.rigidbody2D.velocity = new Vector3(0f, 0f, 0f);
                persTrans.rigidbody2D.angularVelocity = 0f;
                print("postRolling");
                persTrans.rigidbody2D.angularDrag = 20f;
                movePersBottom = 1;
            } else if (deltaY < 0.5
                && persTrans.rigidbody2D.velocity.magnitude < minRotation * 45f && numberOfTouches > 1 && Mathf.Abs(persTrans.rigidbody2D.angularVelocity) <= minRotation && stat == state.staing && animationIsFinish && animationIsFinishStandRolling) {
                currentAnimation = anim.stand1; stat = state.staing; mySprite.Play("stand1"); animationIsFinishStandRolling = false;
                Quaternion rot = Quaternion.identity; 
                persTrans.rotation = rot;
                transform.parent.transform.rotation = rot;
                transform.rotation = rot;
                print("stand1");
            } else if (numberOfTouches == 0
                && persTrans.rigidbody2D.velocity.y >= 40f
                && (stat == state.staing || stat==state.rolling)) {
                currentAnimation = anim.preFlight;
                stat = state.flying;
                mySprite.Play("preFlight");
                animationIsFinish = false;
                Quaternion rot = Quaternion.identity; 
                transform.parent.transform.rotation = rot;
                transform.rotation = rot;
            } else if (persTrans.rigidbody2D.velocity.y >= 4f && stat == state.flying && animationIsFinish && animationIsFinishStandRolling) {
                currentAnimation = anim.flight; stat = state.flying; mySprite.Play("flight"); animationIsFinishStandRolling = false;
                Quaternion rot = Quaternion.identity; 
                persTrans.rotation = rot;
                transform.parent.transform.rotation = rot;
            }
        } else {
            if (anotherBody == ballCollision.collideWith.spike && animationExtraIsFinish) {
                currentAnimation = anim.rolling; stat = state.rolling; mySprite.Play("pain"); animationExtraIsFinish = false;
            } else if (anotherBody == ballCollision.collideWith.present && animationExtraIsFinish ) {
                animationExtraIsFinish = false;
                currentAnimation = anim.rolling; stat = state.rolling; mySprite.Play("getStar"); animationExtraIsFinish = false;
            }
        }

        // Tilts toward the travel direction: R is atan(vx/vy) in degrees, halved and negated, e.g.
        // vx 30, vy 30 gives R 45 and rotation -22.5. It applies only above vy 20.
        if (stat == state.flying) {
            float R = (Mathf.Atan(persTrans.rigidbody2D.velocity.x / persTrans.rigidbody2D.velocity.y) * 180 / 3.1415926f);
            if (persTrans.rigidbody2D.velocity.y > 20f) {
                persTrans.rotation =  (Quaternion.Euler(0, 0, -R / 2));
            }
        }
        // While a standing loop plays, the body rotation is held at identity.
        if (stat == state.staing && animationIsFinish == true && animationIsFinishStandRolling == false) {
            Quaternion rot = Quaternion.identity; persTrans.rotation = rot;
        }
        prevYcoord = persTrans.position.y;

        if (movePersBottom == 1) {
            Transform bottomTrans = transform.parent.parent.transform.FindChild("persBottom").transform;
            bottomTrans.Translate(0, -0.1f, 0);
            if (bottomTrans.localPosition.y < -13f) {
                movePersBottom = 0;
            }
        } 
	}

    /// <summary>
    /// Reopens both motion flags; after a reaction clip it also clears the contact so it is not
    /// replayed. Angular drag goes back to 2, undoing the 20 set when rolling stopped.
    /// </summary>
    public void OnAnimationFinish(OTObject owner)
    {
        animationIsFinish = true;
        animationIsFinishStandRolling = true;
        if (!animationExtraIsFinish) {
            animationExtraIsFinish = true;
            transform.parent.transform.parent.GetComponent<ballCollision>().anotherBody = ballCollision.collideWith.nothing;
        }
        transform.parent.transform.parent.transform.rigidbody2D.angularDrag = 2f;
    }
}
