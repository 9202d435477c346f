/*
 * Plays the opening cutscene once the menu enables this component. On its first frame it hides
 * every object tagged "Ignore" by making it transparent. After that it moves the camera through a
 * fixed sequence: a dolly back with lightning and thunder, a drop and a quarter turn, and then,
 * once doorBump is called, a tilt, a pause, a pull-back and a jump to a new spot. It then fades
 * the hidden objects back in and pulls back once more before loading the ChapterHouse scene. Bool
 * flags checked in Update link the stages, and three coroutines set the next flag after a delay.
 * Every move is a fixed step per frame, so the timing depends on frame rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HomeScript : MonoBehaviour {

    /// <summary>
    /// The menu, read every frame so that subtitle text is set only while its subtitle option is
    /// on.
    /// </summary>
    public menuScript OpCheck;
    public Camera mainCamera;
    public AudioSource thunder;
    public AudioSource tap;
    public Light lightning;
    public Rigidbody bottle;
    public GameObject door;
    public Text subtitle;
    GameObject[] corridor;
    Renderer[] rend;
    /// <summary>
    /// Original colours of the corridor objects, stored in the same order as the corridor array, so
    /// the fade can look them up by position.
    /// </summary>
    List<Color> rendColor;
    float alphBlend;
    bool finalMove;
    bool played;
    bool startUp;
    bool moveCam;
    bool moveCam2;
    bool endCam;
    /// <summary>
    /// Frame counter for the lightning flash pattern, which stops changing once it reaches 26.
    /// </summary>
    int lightningTimer;
    /// <summary>
    /// Shared by the quarter turn and the door tilt; the quarter turn resets it to 0 when it ends.
    /// </summary>
    float rotateController;
    float rotateController2;
    bool doorBumped;
    int listAccess;
    bool transition;
    Vector4 storedColor;
    public GameObject block;

	// Use this for initialization
	void Start () {
        rendColor = new List<Color>();
        played = false;
        startUp = false;
        moveCam = false;
        moveCam2 = false;
        transition = false;
        finalMove = false;
        lightningTimer = 0;
        rotateController = 0;
        rotateController2 = 0;
        doorBumped = false;
        endCam = false;
        subtitle.text = string.Empty;
        alphBlend = 0.0f;
        listAccess = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Runs on the first frame this component updates, which is after the menu enables it. Each
		// "Ignore" object gets a transparent shader, has its colour saved and has its alpha set to
		// 0.
		if (!startUp)
        {
            corridor = GameObject.FindGameObjectsWithTag("Ignore");
            foreach (GameObject g in corridor)
            {
                g.GetComponent<Renderer>().material.shader = Shader.Find("Transparent/Diffuse");
                rendColor.Add(g.GetComponent<Renderer>().material.color);
                g.GetComponent<Renderer>().material.color = new Vector4(g.GetComponent<Renderer>().material.color.r, g.GetComponent<Renderer>().material.color.g, g.GetComponent<Renderer>().material.color.b, 0.0f);
            }
            startUp = true;
            StartCoroutine("waiting");
        }

        if (moveCam)
        {
            if (!tap.isPlaying)
            {
                // Runs only after the tap sound has stopped: 15 frames at intensity 8, 5 frames at
                // 0.5, 5 frames at 8 and 1 frame at 0.5, after which the light stays at 0.5.
                if (lightningTimer < 26)
                {
                    if (lightningTimer < 15)
                    {
                        lightning.intensity = 8.0f;
                        lightningTimer++;
                    }
                    else if (lightningTimer < 20)
                    {
                        lightning.intensity = 0.50f;
                        lightningTimer++;
                    }
                    else if (lightningTimer < 25)
                    {
                        lightning.intensity = 8.0f;
                        lightningTimer++;
                    }
                    else
                    {
                        lightning.intensity = 0.50f;
                        lightningTimer++;
                    }
                }

                // The played flag makes thunder sound once here, before the second stage. The
                // second stage clears it again so that thunder plays once more.
                if (!played && !moveCam2)
                {
                    thunder.Play();
                    played = true;
                }
            }

            // Starting from z 2.635, set in waiting, the camera moves back 0.005 per frame, so it
            // takes about 907 frames to pass -1.90.
            if (mainCamera.transform.position.z >= -1.90f)
            {
                mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z - 0.005f);
            }
            else if (!moveCam2)
            {
                // This waits 1.5 s and then sets moveCam2, which starts the second stage.
                StartCoroutine("waiting2");
            }
            else if (moveCam2)
            {
                if (OpCheck.getSubtitles())
                {
                    subtitle.text = "As the drunken haze diminishes and the room stops spinning I notice the door is back.\n That damned portal.\n\n";
                }

                // The camera drops from y 1.672 by 0.005 per frame, about 175 frames to go below
                // 0.80. After that the bottle falls, thunder sounds again and the turn begins.
                if (mainCamera.transform.position.y >= 0.80f)
                {
                    mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y - 0.005f, mainCamera.transform.position.z);
                }
                else
                {
                    bottle.useGravity = true;
                    rotateController += 0.50f;
                    if (played)
                    {
                        thunder.Play();
                        played = false;
                    }

                    if (OpCheck.getSubtitles())
                    {
                        subtitle.text = "Often it’s gone but more and more frequently it plagues me in the brief moments of clarity I claw back from the liquor.\n\n";
                    }
                    // The counter is raised before this test, so 180 frames of 0.5° turn the
                    // camera exactly 90°. On the 181st frame the stage ends.
                    if (rotateController <= 90.0f)
                    {
                        mainCamera.transform.Rotate(Vector3.up, 0.50f);
                    }
                    else
                    {
                        // Clearing both flags ends this stage for good. Resetting the counter lets
                        // the door tilt count from zero.
                        moveCam = false;
                        moveCam2 = false;
                        rotateController = 0;
                    }
                }
            }
        }

        // The camera tilts 0.5° per frame for 60 frames, which is 30°. After that waiting3 sets
        // finalMove 5 s later.
        if (doorBumped)
        {
            rotateController += 0.50f;

            if (rotateController <= 30.0f)
            {
                mainCamera.transform.Rotate(Vector3.left, 0.50f);
            }
            else
            {
                StartCoroutine("waiting3");

                if (finalMove)
                {
                    if (OpCheck.getSubtitles())
                    {
                        subtitle.text = "I’ve only found two solutions to its hounding presence,\n one’s on the other side. One’s at the bottom of a bottle.\n Today my glass is empty.\n\n";
                    }

                    // This undoes the 30° tilt at the same rate, raises y by 0.010 per frame up to
                    // 1.80 and moves z back to -3.40. Only the z limit ends the stage.
                    rotateController2 += 0.50f;
                    if (rotateController2 <= 30.0f)
                    {
                        mainCamera.transform.Rotate(Vector3.right, 0.50f);
                    }

                    if (mainCamera.transform.position.y <= 1.80f)
                    {
                        mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y + 0.010f, mainCamera.transform.position.z);
                    }

                    if (mainCamera.transform.position.z >= -3.40f)
                    {
                        mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z - 0.010f);
                    }
                    else
                    {
                        subtitle.text = string.Empty;
                        transition = true;
                        doorBumped = false;
                        // The camera jumps to the final scene. The fade starts on the next branch
                        // in this same frame.
                        mainCamera.transform.position = new Vector3(15.64f, 22.0f, -1.0f);
                        
                    }
                }
            }
        }

        if (transition)
        {
            // Alpha rises 0.010 per frame, so the fade takes about 100 frames. listAccess steps
            // through rendColor in the same order as corridor and is reset after each pass.
            alphBlend += 0.010f;
            foreach (GameObject g in corridor)
            {
                storedColor = rendColor[listAccess];
                g.GetComponent<Renderer>().material.color = new Vector4(storedColor.x, storedColor.y, storedColor.z, alphBlend);
                listAccess++;
            }

            listAccess = 0;

            // Once fully opaque, the objects go back to the Standard shader, block is removed and
            // the last pull-back starts.
            if (alphBlend > 1.0f)
            {
                alphBlend = 1.0f;
                foreach (GameObject g in corridor)
                {
                    g.GetComponent<Renderer>().material.shader = Shader.Find("Standard");
                }
                transition = false;
                Destroy(block);
                endCam = true;
            }
            
        }

        if (endCam)
        {
            // From z -1.0 at 0.015 per frame, it takes about 800 frames to pass -13 and load the
            // next scene.
            if (mainCamera.transform.position.z >= -13.0f)
            {
                mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z - 0.015f);
            }
            else
            {
                SceneManager.LoadScene("ChapterHouse");
            }
        }
	}

    /// <summary>
    /// Called from outside to start the door sequence.
    /// </summary>
    public void doorBump()
    {
        doorBumped = true;
    }

    //delay for cutscenes for camera movement and stuff
    IEnumerator waiting()
    {
        // This 1.5 s delay puts the camera at the start of the dolly, starts the first stage and
        // plays the tap sound. The lightning waits for that sound to finish.
        yield return new WaitForSeconds(1.50f);
        mainCamera.transform.position = new Vector3(0.0f, 1.672f, 2.635f);
        moveCam = true;
        tap.Play();
    }

    IEnumerator waiting2()
    {
        yield return new WaitForSeconds(1.50f);
        moveCam2 = true;
    }

    IEnumerator waiting3()
    {
        // This is the pause between the door tilt and the final pull-back.
        yield return new WaitForSeconds(5.0f);
        finalMove = true;
    }
}
