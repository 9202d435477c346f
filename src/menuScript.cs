/*
 * Runs the title menu. Button callbacks only set flags, and Update acts on them. A new game fades
 * the menu text and moves the camera. Options and credits turn the scene camera 45° to and from
 * their views, and the settings panels are shown or hidden. Every frame the brightness slider sets
 * the ambient light. The menu also applies fullscreen and resolution choices and stores the
 * subtitle setting that HomeScript reads. Start keeps HomeScript disabled, and it is enabled only
 * when the new-game sequence ends, so the cutscene waits for the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuScript : MonoBehaviour {

    public Text TextTitle;
    public Text ExitText;
    public Text ContinueText;
    public Text StartText;
    public Text LoadGameText;
    public Text NewGameText;
    public Text OptionsText;
    public GameObject Title;
    public GameObject textNewGame;
    public GameObject continueobject;
    public GameObject start;
    public GameObject options;
    public GameObject exit;
    public GameObject textLoadGame;
    public GameObject sceneCamera;
    public GameObject titleCanvas;
    public GameObject optionsCanvas;
    public GameObject gameplayButton;
    public GameObject videoButton;
    public GameObject audioButton;
    public GameObject backButton;
    public GameObject gBackButton;
    public GameObject vBackButton;
    public GameObject aBackButton;
    public GameObject audioOption1;
    public GameObject audioOption2;
    public GameObject audioOption3;
    public GameObject videoOption1;
    public GameObject videoOption1a;
    public GameObject videoOption1b;
    public GameObject videoOption1c;
    public GameObject videoOption2;
    public GameObject videoOption2A;
    public GameObject videoOption2B;
    public GameObject videoOption3;
    public GameObject videoOption3a;
    public GameObject videoOption3b;
    public GameObject videoOption3c;
    public GameObject videoOption4;
    public Slider brightnessSet;
    public GameObject gameOption1;
    public GameObject gameOption2;
    public GameObject gameOption3;
    public Text resolution;
    public GameObject creditsText;
    public GameObject creditsback;
    public HomeScript homescript;
    /// <summary>
    /// Read by HomeScript through getSubtitles.
    /// </summary>
    bool subtitles;
    /// <summary>
    /// Flags set by the button methods. The panel flags (game, aud, vid and their exit forms) clear
    /// after one frame. ng and the camera-turn flags (op, exOp, credits, exCredits) stay set until
    /// their sequence ends.
    /// </summary>
    bool ng;
    bool op;
    bool exOp;
    bool loadG;
    bool con;
    bool game;
    bool aud;
    bool vid;
    bool exGame;
    bool exAud;
    bool exVid;
    bool credits;
    bool exCredits;
    float menuTextAlpha;
    float titleAlpha;
    bool nextStage;
    /// <summary>
    /// Frame count shared by all timed camera turns. Update sets it back to 0 while none of them is
    /// running, so each turn starts from zero.
    /// </summary>
    int timer;
    bool fullscreen;
    /// <summary>
    /// Once set, it stays set, and HomeScript is enabled again every frame.
    /// </summary>
    bool gameStart;

    // Use this for initialization
    void Start () {
        titleCanvas.SetActive(true);
        textNewGame.SetActive(false);
        textLoadGame.SetActive(false);
        optionsCanvas.SetActive(false);
        aBackButton.SetActive(false);
        vBackButton.SetActive(false);
        gBackButton.SetActive(false);
        audioOption1.SetActive(false);
        audioOption2.SetActive(false);
        audioOption3.SetActive(false);
        videoOption1.SetActive(false);
        videoOption2.SetActive(false);
        videoOption3.SetActive(false);
        videoOption4.SetActive(false);
        gameOption1.SetActive(false);
        gameOption2.SetActive(false);
        gameOption3.SetActive(false);
        videoOption1a.SetActive(false);
        videoOption1b.SetActive(false);
        videoOption1c.SetActive(false);
        videoOption2A.SetActive(false);
        videoOption2B.SetActive(false);
        videoOption3a.SetActive(false);
        videoOption3b.SetActive(false);
        videoOption3c.SetActive(false);
        creditsText.SetActive(false);
        creditsback.SetActive(false);
        ng = false;
        op = false;
        exOp = false;
        con = false;
        loadG = false;
        nextStage = false;
        vid = false;
        aud = false;
        game = false;
        exAud = false;
        exVid = false;
        exGame = false;
        fullscreen = false;
        subtitles = false;
        credits = false;
        exCredits = false;
        gameStart = false;
        menuTextAlpha = 1.0f;
        titleAlpha = 1.0f;
        timer = 0;
        // Keeps the cutscene from starting before New Game has run its sequence.
        homescript.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        // The slider value is scaled by 1/100, so a value of 50 gives half of gray and 100 gives
        // plain gray.
        RenderSettings.ambientLight = Color.gray * (brightnessSet.value / 100.0f);

        if (!ng && !op && !con && !exOp && !credits && !exCredits)
        {
            timer = 0;
        }


        if (ng)
        {
            // Alpha drops 0.020 per frame from 1.0, so the menu text fades out in about fifty
            // frames before the title fade starts.
            menuTextAlpha -= 0.020f;
            NewGameText.color = new Color(1.0f, 1.0f, 1.0f, menuTextAlpha);
            LoadGameText.color = new Color(1.0f, 1.0f, 1.0f, menuTextAlpha);
            ExitText.color = new Color(1.0f, 1.0f, 1.0f, menuTextAlpha);
            OptionsText.color = new Color(1.0f, 1.0f, 1.0f, menuTextAlpha);
            ContinueText.color = new Color(1.0f, 1.0f, 1.0f, menuTextAlpha);
            StartText.color = new Color(1.0f, 1.0f, 1.0f, menuTextAlpha);

            if (menuTextAlpha < 0.0f)
            {
                nextStage = true;
            }

            if (nextStage)
            {
                titleAlpha -= 0.020f;
                TextTitle.color = new Color(1.0f, 1.0f, 1.0f, titleAlpha);
                // This move uses Time.deltaTime (7 units per second), unlike the other steps here.
                // It moves along the camera's own forward axis but stops on world x, so the camera
                // has to face a way that makes forward raise x.
                sceneCamera.transform.Translate(Vector3.forward * Time.deltaTime * 7.0f);
                if(sceneCamera.transform.position.x > -4.0f)
                {
                    ng = false;
                    gameStart = true;
                    // The camera snaps to a fixed spot so every start ends in the same place.
                    sceneCamera.transform.position = new Vector3(-4.0f, 1.5f, 0.0f);
                    titleCanvas.SetActive(false);
                }
            }
        }

        if (op)
        {
            // 45 frames of -1° make a 45° turn, and then the options canvas replaces the title
            // canvas. exOp turns back by the same amount.
            if (timer < 45)
            {
                sceneCamera.transform.Rotate(0.0f, -1.0f, 0.0f);
            }
            else
            {
                titleCanvas.SetActive(false);
                optionsCanvas.SetActive(true);
                op = false;
            }
            timer++;
        }

        if (exOp)
        {
            if (timer < 45)
            {
                sceneCamera.transform.Rotate(0.0f, 1.0f, 0.0f);
            }
            else
            {
                titleCanvas.SetActive(true);
                optionsCanvas.SetActive(false);
                exOp = false;
            }
            timer++;
        }

        // Panel changes take effect in a single frame, and each flag clears itself.
        if (game)
        {
            gameplayButton.SetActive(false);
            videoButton.SetActive(false);
            audioButton.SetActive(false);
            backButton.SetActive(false);
            gBackButton.SetActive(true);
            gameOption1.SetActive(true);
            gameOption2.SetActive(true);
            gameOption3.SetActive(true);
            game = false;
        }

        if (exGame)
        {
            gameplayButton.SetActive(true);
            videoButton.SetActive(true);
            audioButton.SetActive(true);
            backButton.SetActive(true);
            gBackButton.SetActive(false);
            gameOption1.SetActive(false);
            gameOption2.SetActive(false);
            gameOption3.SetActive(false);
            exGame = false;
        }

        if (aud)
        {
            gameplayButton.SetActive(false);
            videoButton.SetActive(false);
            audioButton.SetActive(false);
            backButton.SetActive(false);
            aBackButton.SetActive(true);
            audioOption1.SetActive(true);
            audioOption2.SetActive(true);
            audioOption3.SetActive(true);
            aud = false;
        }

        if (exAud)
        {
            gameplayButton.SetActive(true);
            videoButton.SetActive(true);
            audioButton.SetActive(true);
            backButton.SetActive(true);
            aBackButton.SetActive(false);
            audioOption1.SetActive(false);
            audioOption2.SetActive(false);
            audioOption3.SetActive(false);
            exAud = false;

        }

        if (vid)
        {
            // The label shows the current screen size each time the video panel opens.
            resolution.text = Screen.width.ToString() + " x " + Screen.height.ToString();
            gameplayButton.SetActive(false);
            videoButton.SetActive(false);
            audioButton.SetActive(false);
            backButton.SetActive(false);
            vBackButton.SetActive(true);
            videoOption1.SetActive(true);
            videoOption1a.SetActive(true);
            videoOption1b.SetActive(true);
            videoOption1c.SetActive(true);
            videoOption2.SetActive(true);
            videoOption2A.SetActive(true);
            videoOption2B.SetActive(true);
            videoOption3.SetActive(true);
            videoOption3a.SetActive(true);
            videoOption3b.SetActive(true);
            videoOption3c.SetActive(true);
            videoOption4.SetActive(true);
            vid = false;
        }

        if (exVid)
        {
            gameplayButton.SetActive(true);
            videoButton.SetActive(true);
            audioButton.SetActive(true);
            backButton.SetActive(true);
            vBackButton.SetActive(false);
            videoOption1.SetActive(false);
            videoOption1a.SetActive(false);
            videoOption1b.SetActive(false);
            videoOption1c.SetActive(false);
            videoOption2.SetActive(false);
            videoOption2A.SetActive(false);
            videoOption2B.SetActive(false);
            videoOption3.SetActive(false);
            videoOption3a.SetActive(false);
            videoOption3b.SetActive(false);
            videoOption3c.SetActive(false);
            videoOption4.SetActive(false);
            exVid = false;
        }

        if (con)
        {

        }

        if (loadG)
        {

        }

        // This turns the opposite way from options: 45 frames of +1°. It then hides the main menu
        // items and shows the credits. exCredits reverses both the turn and the items.
        if (credits)
        {
            if (timer < 45)
            {
                sceneCamera.transform.Rotate(0.0f, 1.0f, 0.0f);
            }
            else
            {
                Title.SetActive(false);
                continueobject.SetActive(false);
                start.SetActive(false);
                options.SetActive(false);
                exit.SetActive(false);
                creditsText.SetActive(true);
                creditsback.SetActive(true);
                credits = false;
            }
            timer++;
        }

        if (exCredits)
        {
            if (timer < 45)
            {
                sceneCamera.transform.Rotate(0.0f, -1.0f, 0.0f);
            }
            else
            {
                Title.SetActive(true);
                continueobject.SetActive(true);
                start.SetActive(true);
                options.SetActive(true);
                exit.SetActive(true);
                creditsText.SetActive(false);
                creditsback.SetActive(false);
                exCredits = false;
            }
            timer++;
        }

        if (gameStart)
        {
            homescript.enabled = true;
        }
	}

    /// <summary>
    /// Keeps the current width and height and changes only the display mode. The flag is kept for
    /// later setResolution calls.
    /// </summary>
    public void setFullscreen(bool set)
    {
        fullscreen = set;
        if (set == true)
        {
            Screen.SetResolution(Screen.width, Screen.height,true);
        }
        else if (set == false)
        {
            Screen.SetResolution(Screen.width, Screen.height, false);
        }
    }

    public void Continue()
    {
        con = true;
    }

    /// <summary>
    /// The digit count decides how the string is split: 6 gives 3+3 ("800600" is 800×600), 7 gives
    /// 4+3 ("1280720"), and 8 gives 4+4 ("19201080"). Any other length does nothing, and non-digit
    /// text makes int.Parse throw a FormatException.
    /// </summary>
    public void setResolution(string reso)
    {
        if (reso.Length == 6)
        {
            int resx = int.Parse(reso.Substring(0, 3));
            int resy = int.Parse(reso.Substring(3, 3));
            Screen.SetResolution(resx, resy, fullscreen);
        }else if (reso.Length == 7)
        {
            int resx = int.Parse(reso.Substring(0, 4));
            int resy = int.Parse(reso.Substring(4, 3));
            Screen.SetResolution(resx, resy, fullscreen);
        }
        else if (reso.Length == 8)
        {
            int resx = int.Parse(reso.Substring(0, 4));
            int resy = int.Parse(reso.Substring(4, 4));
            Screen.SetResolution(resx, resy, fullscreen);
        }
    }

    public void setSubtitles(bool set)
    {
        subtitles = set;
    }

    public bool getSubtitles()
    {
        return subtitles;
    }

    public void Options()
    {
        op = true;
    }

    public void Gameplay()
    {
        game = true;
    }

    public void Video()
    {
        vid = true;
    }

    public void Audio()
    {
        aud = true;
    }

    public void exitGameplay()
    {
        exGame = true;
    }

    public void exitVideo()
    {
        exVid = true;
    }

    public void exitAudio()
    {
        exAud = true;
    }

    public void exitOptions()
    {
        exOp = true;
    }

    /// <summary>
    /// Only shows the New Game and Load Game entries. The game starts from NewGame.
    /// </summary>
    public void StartGame()
    {
        textNewGame.SetActive(true);
        textLoadGame.SetActive(true);
    }

    public void NewGame()
    {
        ng = true;
    }

    public void LoadGame()
    {
        loadG = true;
    }

    /// <summary>
    /// Values 1 to 4 each open a fixed web page in the browser. Any other value does nothing.
    /// </summary>
    public void openSite(int site)
    {
        if (site == 1)
        {
            Application.OpenURL("https://twitter.com/examplestudio");
        }else if (site == 2)
        {
            Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
        }else if (site == 3)
        {
            Application.OpenURL("https://www.reddit.com/subreddits/create");
        }else if (site == 4)
        {
            Application.OpenURL("https://www.tumblr.com/blog/examplestudio");
        }
    }

    /// <summary>
    /// Sets one direction and clears the other, so only one credits turn runs at a time.
    /// </summary>
    public void setCredits(bool setCred)
    {
        if (setCred == true)
        {
            credits = true;
            exCredits = false;
        }
        else if (setCred == false)
        {
            credits = false;
            exCredits = true;
        }
    }

    /// <summary>
    /// Application.Quit has no effect while running in the editor.
    /// </summary>
    public void Exit()
    {
        Application.Quit();
    }

}
