/*
 * Swings a door open once something tagged Door enters this object's trigger. The bump is reported
 * to homeScript, the door's parent turns three degrees over three frames three seconds later, and
 * two seconds after that this component disables itself so Update stops.
 */
using UnityEngine;
using System.Collections;

public class CollisionManager : MonoBehaviour {

    public GameObject doorNorm;
	
    bool doorsMove;
    bool moveDoor;
    int doorRot;

    public HomeScript homeScript;

	// Use this for initialization
	void Start ()
    {
        doorsMove = false;
        moveDoor = false;
        doorRot = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(doorsMove)
        {
            // Cleared here so that one bump queues one waiting1 coroutine.
            doorsMove = false;
            StartCoroutine("waiting1");
        }

        if (moveDoor)
        {
            doorsMove = false;

            // Turns one degree per frame, so the door's parent ends three degrees round before the
            // count resets.
            if (doorRot < 3)
            {
                doorNorm.transform.parent.gameObject.transform.Rotate(Vector3.up , -1f);
                doorRot++;
            }
            else
            {
                doorRot = 0;
                moveDoor = false;
                StartCoroutine("waiting2");
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Door")
        {
            doorsMove = true;
            homeScript.doorBump();

        }

    }



    IEnumerator waiting1()
    {
        yield return new WaitForSeconds(3f);
        moveDoor = true;
    }

    IEnumerator waiting2()
    {
        yield return new WaitForSeconds(2f);

        this.enabled = false;
    }
}
