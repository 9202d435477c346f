/*
 * Handles what the player touches and a few effects that run over several frames. Entering a
 * trigger can pick up a wallet, which adds a random amount through the UI and fades the pickup
 * out. It can also remove objects with certain tags or update the objective text. While the player
 * stays in a trigger, they can bash or open doors, knock down enemies, or press a light switch.
 * Doors open over several frames through two separate slots, so two doors can swing at the same
 * time. Start plays an intro camera animation, and Update switches to the second camera once that
 * animation ends.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

    public GameObject Canvas;
    public GameUI UIScript;
    public Camera cam;
    public Camera cam2;
    public GameObject player;
    public ThirdPersonController tpcMain;
    /// <summary>
    /// The wallet collider being faded. Only one is tracked, so a new pickup replaces it.
    /// </summary>
    Collider currentCol;
    bool alphBlendActivate;
    /// <summary>
    /// Frame count for the first door slot: 18 steps of 5° make a 90° swing.
    /// </summary>
    int doorTimer;
    int doorTimer2;
    bool doorOpening;
    bool doorOpening2;
    GameObject doorTemp;
    GameObject doorTemp2;
    LightSwitch currLS;
    bool camAnim;
    Vector3 camDist;

    // Use this for initialization
    void Start () {
        UIScript = Canvas.GetComponent<GameUI>();
        alphBlendActivate = false;
        doorTimer = 0;
        doorOpening = false;
        doorTimer2 = 0;
        doorOpening2 = false;
        camAnim = true;
        camDist = player.transform.position - cam.transform.position;
        cam.GetComponent<Animator>().Play("Level1CameraAnim");
    }

    /// <summary>
    /// Update calls this every frame while doorOpening is set. Each call turns the door's parent
    /// 5°: negative for "Door", positive for "DoorR". The 19th call frees the slot and retags the
    /// door "DoorOpen", which stops the trigger handlers from matching it again.
    /// </summary>
    void OpenDoor(GameObject door)
    {
        if (doorTimer < 18)
        {
            if (door.tag == "Door")
            {
                door.transform.parent.gameObject.transform.Rotate(Vector3.up, -5.0f);
            }
            else if (door.tag == "DoorR")
            {
                door.transform.parent.gameObject.transform.Rotate(Vector3.up, 5.0f);
            }
            doorTemp = door;
            doorOpening = true;
            doorTimer++;
        }
        else
        {
            doorTimer = 0;
            doorOpening = false;
            door.tag = "DoorOpen";
        }
    }

    /// <summary>
    /// Same as OpenDoor, but it uses the second slot's state, so it can run while the first door is
    /// still turning.
    /// </summary>
    void OpenDoor2(GameObject door)
    {
        if (doorTimer2 < 18)
        {
            if (door.tag == "Door")
            {
                door.transform.parent.gameObject.transform.Rotate(Vector3.up, -5.0f);
            }
            else if (door.tag == "DoorR")
            {
                door.transform.parent.gameObject.transform.Rotate(Vector3.up, 5.0f);
            }
            doorTemp2 = door;
            doorOpening2 = true;
            doorTimer2++;
        }
        else
        {
            doorTimer2 = 0;
            doorOpening2 = false;
            door.tag = "DoorOpen";
        }
    }

    /// <summary>
    /// Switches to a transparent shader and lowers alpha by 0.1 per call, clamped at 0, so a full
    /// fade takes about ten frames. The pickup is destroyed one second later; after that Unity's
    /// null check reports the collider as null and the fading stops.
    /// </summary>
    void alphBlend(Collider col)
    {
        if (col != null) { 
            Vector4 checkAlpha = col.GetComponent<Renderer>().material.color;
            col.GetComponent<Renderer>().material.shader = Shader.Find("Transparent/Diffuse");
            checkAlpha.w -= 0.1f;
            if (checkAlpha.w < 0)
            {
                checkAlpha.w = 0;
            }
            col.GetComponent<Renderer>().material.color = checkAlpha;
        }
        else
        {
            alphBlendActivate = false;
        }
    }

    // Update is called once per frame
    void Update () {
		
        if (alphBlendActivate)
        {
            alphBlend(currentCol);
        }

        if (doorOpening)
        {
            OpenDoor(doorTemp);
        }

        if (doorOpening2)
        {
            OpenDoor2(doorTemp2);
        }

        if (camAnim)
        {
            // Waits until the intro state has played through once (normalized time 1), then
            // removes the intro camera at once and enables cam2.
            if (cam.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Level1CameraAnim"))
            {
                if (cam.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                {
                    DestroyImmediate(cam.gameObject);
                    cam2.enabled = true;
                    camAnim = false;
                }
            }
        }
    }

    //collision and trigger detection
    void OnTriggerEnter(Collider col)
    {
        
        if (col.gameObject.tag == "Destroy")
        {
            Destroy(col.gameObject, 1.0f);
        }

        if (col.gameObject.tag == "Wallet")
        {
            // Unity's integer Random.Range leaves out the upper bound, so this gives 0 to 99 and
            // the next pickup gives 100 to 499.
            UIScript.increaseWallet(Random.Range(0, 100));
            alphBlendActivate = true;
            currentCol = col;
            Destroy(col.gameObject, 1.0f);
        }

        if (col.gameObject.tag == "Wallet2")
        {
            UIScript.increaseWallet(Random.Range(100, 500));
            alphBlendActivate = true;
            currentCol = col;
            Destroy(col.gameObject, 1.0f);
        }

        if (col.gameObject.tag == "Default")
        {
            Destroy(col.gameObject);
        }

        //Objectives
        if (col.gameObject.tag == "Objective")
        {
            // Objects tagged "Objective" must carry an ObjectiveUpdate.
            UIScript.setObjective(col.gameObject.GetComponent<ObjectiveUpdate>().getObjective());
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Door" || col.gameObject.tag == "DoorR" || col.gameObject.tag == "Enemy")
        {
            // A bashed door is retagged so it is not handled again, tipped 90° and destroyed after
            // one second. An enemy is retagged "Downed". Both then get physics through
            // attachedRigidbody, so their collider needs a rigidbody.
            if (UIScript.TPC.bashing)
            {
                if (col.gameObject.tag == "Door" || col.gameObject.tag == "DoorR")
                {
                    col.gameObject.tag = "DoorOpen";
                    col.gameObject.transform.parent.gameObject.transform.Rotate(Vector3.left, 90);
                    Destroy(col.gameObject,1.0f);

                }else if (col.gameObject.tag == "Enemy")
                {
                    col.gameObject.tag = "Downed";
                }
                col.attachedRigidbody.useGravity = true;
                col.attachedRigidbody.isKinematic = false;
            }else if (Input.GetButtonDown("f") && col.gameObject.tag != "Enemy")
            {
                // f opens doors only. If the first door slot is busy with another door, the second
                // slot is used.
                if (!doorOpening)
                {
                    OpenDoor(col.gameObject);
                }
                else if (col.gameObject != doorTemp)
                {
                    OpenDoor2(col.gameObject);
                }
            }
        }

        if (col.gameObject.tag == "LSwitch")
        {
            // GetButtonDown is true only on the frame the button is pressed, so each press toggles
            // once even though this runs every frame.
            if (Input.GetButtonDown("f"))
            {
                col.gameObject.GetComponent<LightSwitch>().actSwitch();
            }
        }

    }

}
