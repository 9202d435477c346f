/*
 * Drives one enemy that chases the player inside a square sight zone and walks back once sight is
 * lost. Each frame Update compares this object's position with the player's and widens or narrows
 * the zone by the player's mode. It then moves this transform toward the player, toward the spot
 * where the chase began, or toward its start position. While the enemy object is tagged Downed,
 * its rigidbody is freed and a coroutine later stands it up and retags it Enemy.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour {

    public ThirdPersonController TPC;

    public GameObject enemy;

    public Vector3 charLocation;
    public Vector3 myLocation;
    public Vector3 detectedLoc;
    public Vector3 locationDiff;

    public Vector3 originLoc;
    public Vector3 originalLoc;

    Quaternion originalRot;

    /// <summary>
    /// Half-width of the square sight zone on x and z: 5 normally, 7.5 in hyper mode and about 3.33
    /// in noir mode.
    /// </summary>
    float sightRadius;

    bool lost;
    bool detected;
    bool standingUp;

    Collider col;

    // Use this for initialization
    void Start ()
    {
        originalRot = enemy.transform.rotation;

        originalLoc = enemy.transform.position;

        detected = false;
        lost = true;
        detectedLoc = Vector3.zero;
        originLoc = transform.position;

        sightRadius = 5f;

        col = enemy.GetComponent<Collider>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Their location
        myLocation = transform.position;
        // Char location
        charLocation = TPC.transform.position;

        // xDiff yDiff zDiff
        locationDiff = myLocation - charLocation;

        // Both constraint lines run every frame because the Downed branch clears them; the second
        // ORs into the first, so X and Z rotation end up frozen together.
        if (enemy.tag!="Downed")
        {
            col.attachedRigidbody.constraints = RigidbodyConstraints.FreezeRotationZ;
            col.attachedRigidbody.constraints |= RigidbodyConstraints.FreezeRotationX;

            //Sight
            // Increase Sight
            if (TPC.IsHyper())
            {
                // The player passes if no more than 2 units below the enemy, and any height above
                // passes.
                if (locationDiff.y < 2)
                {
                    //if char within sight, 
                    // Increase sight radius
                    if (Mathf.Abs(locationDiff.x) < sightRadius * 1.5f && Mathf.Abs(locationDiff.z) < sightRadius * 1.5f)
                    {
                        //store current position so can return to it
                        if (detected == false && lost == true)
                        {
                            detectedLoc = transform.position;
                        }


                        lost = false;
                        detected = true;
                    }
                    // if lost sight (props/shadows)
                    else if (detected == true)
                    {
                        //waits before losing the player
                        StartCoroutine("lostSight");

                        lost = true;
                    }
                }


            }
            // Decrease Sight
            else if (TPC.IsNoir())
            {
                if (locationDiff.y < 2)
                {
                    //if char within sight, 
                    // Decrease sight radius
                    if (Mathf.Abs(locationDiff.x) < sightRadius / 1.5f && Mathf.Abs(locationDiff.z) < sightRadius / 1.5f)
                    {
                        //store current position so can return to it
                        if (detected == false && lost == true)
                        {
                            detectedLoc = transform.position;
                        }


                        lost = false;

                        detected = true;
                    }
                    // if lost sight (props/shadows)
                    else if (detected == true)
                    {
                        //waits before losing the player
                        StartCoroutine("lostSight");

                        lost = true;
                    }
                }

            }
            // Normal Sight
            else if (!TPC.IsHyper() && !TPC.IsNoir())
            {
                if (locationDiff.y < 2)
                {
                    //if char within sight, 
                    if (Mathf.Abs(locationDiff.x) < sightRadius && Mathf.Abs(locationDiff.z) < sightRadius)
                    {
                        //store current position so can return to it
                        if (detected == false && lost == true)
                        {
                            detectedLoc = transform.position;
                        }


                        lost = false;

                        detected = true;
                    }
                    // if lost sight (props/shadows)
                    else if (detected == true)
                    {
                        //waits before losing the player
                        StartCoroutine("lostSight");

                        lost = true;
                    }
                }
            }

            if (detected == true)
            {
                // Keeps the enemy's own height and steps 0.06 units per frame toward the player;
                // the step is not scaled by frame time.
                transform.position = Vector3.MoveTowards(myLocation, new Vector3(charLocation.x, myLocation.y, charLocation.z), 0.06f);


            }


            if(detected == false)
            {
                // Vector3.zero means no sighting has been stored, so the enemy heads back to where
                // it started.
                if(detectedLoc != Vector3.zero)
                {
                    transform.position = Vector3.MoveTowards(myLocation, detectedLoc, 0.066f);
                }
                else
                {
                    transform.position = Vector3.MoveTowards(myLocation, originLoc, 0.066f);
                }
                
            }
        }

        else if (enemy.tag == "Downed")
        {
            col.attachedRigidbody.constraints = RigidbodyConstraints.None;

            // The first frame spent below 1.5 local height starts the one downed coroutine.
            if(enemy.transform.localPosition.y <= 1.5f && !standingUp)
            {
                standingUp = true;
                StartCoroutine("downed");
            }
        }

    }

    IEnumerator lostSight()
    {
        yield return new WaitForSeconds(1f);
        detected = false;
    }

    IEnumerator downed()
    {
        // After five seconds the body is made kinematic and gravity-free, its rotation restored
        // and its local height set to the starting y; the Enemy tag then sends it back through the
        // chase branch next frame.
        yield return new WaitForSeconds(5f);

        col.attachedRigidbody.isKinematic = true;
        col.attachedRigidbody.useGravity = false;
        enemy.transform.rotation = originalRot;
        enemy.transform.localPosition = new Vector3(enemy.transform.localPosition.x, originalLoc.y, enemy.transform.localPosition.z);

        enemy.tag = "Enemy";
        standingUp = false;
    }
}
