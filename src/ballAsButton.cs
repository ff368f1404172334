/*
 * Keeps an object at its start position and spins it, and can cover it with a ball prefab chosen
 * by type. Awake records the position and, unless the type is none, spawns that prefab as a
 * trigger with a kinematic body. Update checks whether the clone still exists. While it does, only
 * the clone's z is set. Once it is gone, Update drives this object's spin, position and trail.
 */
using UnityEngine;


public class ballAsButton : MonoBehaviour {
    public float rotationSpeed;
    public bool isOnObsticle;

    Vector3 startPosition;
    GameObject clone ;
    bool isTrailForObject;
    bool trailIsOn;
    public enum typeOfBall
    {
        none,
        baseBall,
        strongBall,
        bounceBall
    }
    public typeOfBall type = typeOfBall.baseBall;
    
    /// <summary>
    /// Returns the last child tagged staticBallBottom, or null. The loop starts at index 1, so the
    /// first child is never checked.
    /// </summary>
    GameObject isStaticBottom()
    { // проверка на наличие объекта с тегом
        GameObject result = null;
        for (int i = 1; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.tag == "staticBallBottom")
            {
                result = child;
            }
        }
        return result;
    }

    
    /// <summary>
    /// True if any child from index 1 on is tagged trail. Awake stores the result in
    /// isTrailForObject.
    /// </summary>
    bool searchTrail()
    { // проверка на наличие объекта с тегом
        bool result = false;
        for (int i = 1; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.tag == "trail")
            {
                result = true;
            }
        }
        return result;
    }

    void activateTrail()
    {
        for (int i = 1; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.tag == "trail")
            {
                child.particleSystem.Play();
            }
        }
    }
    
    
    void Awake()
    {
        startPosition = transform.position;

        if (type != typeOfBall.none)
        {
            string resourceString = "gamePrefabs/BaseBall";
            if (type == typeOfBall.strongBall)
            {
                resourceString = "gamePrefabs/StrongBall";
            }
            else if (type == typeOfBall.bounceBall)
            {
                resourceString = "gamePrefabs/BounceBall";
            }


            Vector3 p = gameObject.transform.position;
            var ball = Resources.Load(resourceString, typeof(GameObject));

            clone = Instantiate(ball, p, Quaternion.identity) as GameObject;
            clone.GetComponent<sizeOfBall>().size = 1;

            clone.collider2D.isTrigger = true;
            clone.rigidbody2D.isKinematic = true;
        }
        isTrailForObject = searchTrail();
    }

    void Update()
    {
        // !clone is also true after the clone is destroyed, so removing the clone puts this object
        // into its spinning mode.
        if (!clone)
        {
            if (isOnObsticle)
            {
                transform.rigidbody2D.angularVelocity = 0f;
            }

            if (rotationSpeed != 0 && !isOnObsticle)
            {
                // Example: rotationSpeed 6 at timeScale 1 gives 6 * 70 / 6 = 70 degrees per
                // second. A timeScale of 0 stops the spin.
                transform.rigidbody2D.angularVelocity = rotationSpeed * Time.timeScale * 70 / 6;
                // Resetting the position every frame keeps the body from drifting while physics
                // spins it.
                transform.position = startPosition;
                isStaticBottom().transform.rotation = Quaternion.identity;
                if (!trailIsOn && isTrailForObject)
                {
                    activateTrail();
                    trailIsOn = true;
                }
            }
            else
            {
                transform.Rotate(0, 0f, 0.001f);
                transform.position = startPosition;
            }
        }
        else
        {
            clone.transform.position = new Vector3(clone.transform.position.x, clone.transform.position.y, -50f);
        }
    }

    float speed = 150f;
}
