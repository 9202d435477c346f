/*
 * Runs the in-game HUD and pause menu. Each frame Update reads the player's mode from TPC to set
 * the ambient light, scaled by the brightness slider, and to slide in the Noir or Hyper banner. It
 * also redraws the wallet, plays the short wallet-gain and objective effects, toggles pause on
 * Escape and drives bashing from Left Shift. Menu controls and other scripts call the public
 * methods to change resolution, fullscreen, subtitles, objective text, the score image and the
 * wallet.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameUI : MonoBehaviour {

    public GameObject Noir;
    public GameObject Hyper;
    public RawImage noirPic;
    public RawImage hyperPic;
    public ThirdPersonController TPC;

    public GameObject PausePanel;
    public GameObject GameInfoPanel;
    public GameObject GameplayPanel;
    public GameObject AVPanel;

    bool fullscreen;
    bool subtitles;


	/// <summary>
	/// Banner frame counters: they count up while the mode is active and return to 0 when it ends,
	/// which restarts the slide-in next time.
	/// </summary>
	int hyperTimer;
	int noirTimer;
	Vector3 hyperTransform;
	Vector3 noirTransform;
	Vector2 noirScale;
	Vector2 hyperScale;

    public GameObject bigScore;
    public Text resolution;
    RawImage img;
    public Text objText;

    public Texture bigScoreImage;
    public Texture noScoreImage;

    public Slider brightness;

    public GameObject walletUpdateObj;
    public Text walletUpdateText;
    bool walletUpdating;
    int walletTimer;
    /// <summary>
    /// Base colour of the current mode, kept so the pause menu can reapply it with the brightness
    /// slider while the mode branches are skipped.
    /// </summary>
    Vector4 tempColor;
    Vector4 walletColor;
    Vector3 walletTemp;
    Vector3 walletLoc;
    /// <summary>
    /// Running total shown as a five-digit dollar amount; only walletUpdate adds to it.
    /// </summary>
    float Wallet;

    public GameObject subtitle;

    public Text WalletText;
    public Text PauseWalletText;

    bool isPaused;


    bool objEffect;
    float objTimer;
    Outline objOutline;


    // Use this for initialization
    void Start ()
    {
        Hyper.SetActive(false);
        Noir.SetActive(false);


        hyperTimer = 0;
        noirTimer = 0;
        walletTimer = 0;

        hyperTransform = new Vector3(0 , 200 , 0);
        noirTransform = new Vector3(0, 200, 0);

        noirScale = new Vector2(397, 130);
        hyperScale = new Vector2(510, 130);

        isPaused = false;
        PausePanel.SetActive(false);
        GameplayPanel.SetActive(false);
        AVPanel.SetActive(false);
        GameInfoPanel.SetActive(true);
        subtitle.SetActive(false);
        walletUpdateObj.SetActive(false);

        RenderSettings.ambientLight = Color.grey;

        img = bigScore.GetComponent<RawImage>();
        img.texture = noScoreImage;

        resolution.text = Screen.width.ToString() + " x " + Screen.height.ToString();

        fullscreen = false;
        subtitles = false;
        tempColor = Color.grey;

        walletLoc = walletUpdateObj.transform.localPosition;
        walletTemp = walletUpdateObj.transform.localPosition;
        walletColor = walletUpdateText.color;
        Wallet = 0;

        WalletText.text = "$00000";
        PauseWalletText.text = "$00000";

        objEffect = false;
        objOutline = objText.GetComponent<Outline>();
        // 51 is the outline's starting width for the objective effect; see the countdown at the
        // end of Update.
        objTimer = 51;
    }

    /// <summary>
    /// Called every frame while paused, so the resolution label also picks up any size set through
    /// setResolution.
    /// </summary>
    void pauseMenu()
    {
        PausePanel.SetActive(true);
        resolution.text = Screen.width.ToString() + " x " + Screen.height.ToString();

        // A slider value of 100 gives the mode colour unchanged and 50 gives half of it.
        RenderSettings.ambientLight = tempColor * (brightness.value / 100);
    }

    public void bigScoreGet()
    {
        img.texture = bigScoreImage;
    }

    public void pauseTab(GameObject tab)
    {
        GameInfoPanel.SetActive(false);
        GameplayPanel.SetActive(false);
        AVPanel.SetActive(false);

        tab.SetActive(true);
    }

    public void setFullscreen(bool set)
    {
        fullscreen = set;

        // Keeps the current width and height and changes only the fullscreen flag.
        if (set)
        {
            Screen.SetResolution(Screen.width, Screen.height, true);
        }
        else if (!set)
        {
            Screen.SetResolution(Screen.width, Screen.height, false);
        }
        
    }

    public void setResolution(string reso)
    {
        // Width and height are read as fixed-width digit groups. "800600" gives 800 x 600,
        // "1024768" gives 1024 x 768 and "19201080" gives 1920 x 1080. Other lengths change
        // nothing, and non-digits make int.Parse throw.
        if(reso.Length == 6)
        {
            int resx = int.Parse(reso.Substring(0, 3));
            int resy = int.Parse(reso.Substring(3, 3));

            Screen.SetResolution(resx, resy, fullscreen);
        }
        else if(reso.Length == 7)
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

    public void setObjective(string obj)
    {
        // objEffect starts the outline animation that Update plays over the next ten frames.
        objText.text = "\n\n" + obj;
        objEffect = true;
    }

    public void setSubtitles(bool set)
    {
        subtitles = set;
    }

    void updateWallet()
    {
        // Pads to five digits, so 42 shows as $00042 and 12345 as $12345; at 100000 or more no
        // branch matches and the previous text stays.
        if (Wallet < 10)
        {
            WalletText.text = "$0000" + Wallet.ToString();
        }
        else if (Wallet < 100)
        {
            WalletText.text = "$000" + Wallet.ToString();
        }
        else if (Wallet < 1000)
        {
            WalletText.text = "$00" + Wallet.ToString();
        }
        else if (Wallet < 10000)
        {
            WalletText.text = "$0" + Wallet.ToString();
        }
        else if (Wallet < 100000)
        {
            WalletText.text = "$" + Wallet.ToString();
        }

        PauseWalletText.text = WalletText.text;
    }

    public void walletUpdate(string amount)
    {
        // Shorter amounts get two more leading spaces per missing digit. Lengths outside 1 to 5
        // only set walletUpdating, and non-digit text makes int.Parse throw.
        if(amount.Length == 5)
        {
            walletUpdateObj.SetActive(true);
            walletUpdateText.text = "+" + amount;
            Wallet += int.Parse(amount);
        }
        else if (amount.Length == 4)
        {
            walletUpdateObj.SetActive(true);
            walletUpdateText.text = "  +" + amount;
            Wallet += int.Parse(amount);
        }
        else if (amount.Length == 3)
        {
            walletUpdateObj.SetActive(true);
            walletUpdateText.text = "    +" + amount;
            Wallet += int.Parse(amount);
        }
        else if (amount.Length == 2)
        {
            walletUpdateObj.SetActive(true);
            walletUpdateText.text = "      +" + amount;
            Wallet += int.Parse(amount);
        }
        else if (amount.Length == 1)
        {
            walletUpdateObj.SetActive(true);
            walletUpdateText.text = "        +" + amount;
            Wallet += int.Parse(amount);
        }

        walletUpdating = true;
    }

    public void increaseWallet(int x)
    {
        walletUpdate(x.ToString());
    }

    public void Exit()
    {
        Application.Quit();
    }

    // Update is called once per frame
    void Update ()
    {
        updateWallet();

        if(subtitles)
        {
            subtitle.SetActive(true);
        }
        else if(!subtitles)
        {
            subtitle.SetActive(false);
        }

        if (!isPaused)
        {

            // switches ambiance on player state change.
            if (!TPC.IsNoir() && !TPC.IsHyper())
            {
                RenderSettings.ambientLight = Color.grey * (brightness.value / 100);
                tempColor = Color.grey;
            }

            if (TPC.IsNoir())
            {
                Noir.SetActive(true);
                RenderSettings.ambientLight = new Vector4(0.1f, 0.1f, 0.1f, 1) * (brightness.value / 100);
                tempColor = new Vector4(0.1f, 0.1f, 0.1f, 1);


                noirTimer++;
            }
            else
            {
                Noir.SetActive(false);
                Noir.transform.localPosition = new Vector3(0, 200, 0);
                noirTimer = 0;
                noirTransform = new Vector3(0, 200, 0);
                noirScale = new Vector2(397, 130);
                noirPic.rectTransform.sizeDelta = noirScale;
            }

            // When both modes report true, this block runs last, so white light wins.
            if (TPC.IsHyper())
            {
                Hyper.SetActive(true);
                RenderSettings.ambientLight = Color.white * (brightness.value / 100);
                tempColor = Color.white;

                hyperTimer++;
            }
            else
            {
                Hyper.SetActive(false);
                Hyper.transform.localPosition = new Vector3(0, 200, 0);
                hyperTimer = 0;
                hyperTransform = new Vector3(0, 200, 0);
                hyperScale = new Vector2(510, 130);
                hyperPic.rectTransform.sizeDelta = hyperScale;
            }

            // Runs on frames 10 to 19 of the mode, ten steps in all: the banner moves 700 right
            // and 620 down from (0, 200) and shrinks from 510 x 130 to 255 x 65.
            if (hyperTimer >= 10 && hyperTimer < 20)
            {

                hyperTransform.x += 70;
                hyperTransform.y += -62;

                hyperScale.x -= 25.5f;
                hyperScale.y -= 6.5f;

                Hyper.transform.localPosition = hyperTransform;
                hyperPic.rectTransform.sizeDelta = hyperScale;

            }

            // Same ten-step slide as hyper, but 19.85 per step takes the width from 397 to 198.5,
            // so both banners end at half size.
            if (noirTimer >= 10 && noirTimer < 20)
            {
                noirTransform.x += 70;
                noirTransform.y += -62;

                noirScale.x -= 19.85f;
                noirScale.y -= 6.5f;

                Noir.transform.localPosition = noirTransform;
                noirPic.rectTransform.sizeDelta = noirScale;
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Only time scales of exactly 0 or 1 toggle, and any other value makes Escape do
            // nothing. Unpausing hides the panel here, while pausing leaves pauseMenu to show it
            // further down.
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
                isPaused = false;
                PausePanel.SetActive(false);
            }
            else if (Time.timeScale == 1)
            {
                Time.timeScale = 0;
                isPaused = true;
            }

        }

        // Each frame Shift is held starts another one-second coroutine; bashing turns false when
        // one ends and is set again on the next held frame.
        if (Input.GetKey(KeyCode.LeftShift) && TPC.IsHyper())
        {
            TPC.bashing = true;
            StartCoroutine("bashing");
        }

        if (isPaused == true)
        {
            pauseMenu();
        }

        if(walletUpdating)
        {
            // Ten frames of rise and fade: the popup climbs 50 units and its alpha drops by 0.8,
            // then it is hidden and its position and alpha reset for the next gain.
            if (walletTimer < 10)
            {
                walletTemp.y += 5;

                walletUpdateObj.transform.localPosition = walletTemp;
                walletTimer++;
                walletColor.w -= 0.08f;
                walletUpdateText.color = walletColor;
            }
            else if (walletTimer >= 10)
            {
                walletTemp = walletLoc;

                walletUpdateObj.SetActive(false);
                walletColor.w = 1f;

                walletTimer = 0;
                walletUpdating = false;
            }

        }

        if(objEffect)
        {
            // objTimer steps 51, 46 and on down to 6, so the white outline narrows over ten frames
            // before reaching 1 ends it and restores a black 1 x 1 outline.
            if(objTimer > 1)
            {
                objOutline.effectColor = Color.white;
                objOutline.effectDistance = new Vector2(objTimer, 1);
                objTimer -= 5;
            }
            else
            {
                objOutline.effectDistance = Vector2.one;
                objTimer = 51;
                objEffect = false;
                objOutline.effectColor = Color.black;
            }
        }
    }

    IEnumerator bashing()
    {
        yield return new WaitForSeconds(1f);
        TPC.bashing = false;
    }
}
