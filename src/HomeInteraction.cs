/*
 * Handles the home scene. A left click while the info panel is hidden casts a ray from the main
 * camera and either loads the ProvingGround scene or opens the perk panel. Perk buttons call
 * setDesc, which fills the description, cost and buy-button label and remembers the selected code.
 * purchase then reads that label and code to mark the perk bought in HasBought, which shares its
 * slot numbers with prices.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeInteraction : MonoBehaviour {

    public GameObject GameInfo;

    public Text perkDesc;
    public Text perkCost;
    public Text buyButton;

    /// <summary>
    /// Code of the last perk passed to setDesc; purchase parses it, so setDesc must run before
    /// purchase can act.
    /// </summary>
    string selected;

    /// <summary>
    /// Fourteen slots: 0 and 1 are the two modes, 2 to 9 are "+1" to "+8" and 10 to 13 are "-1" to
    /// "-4". Start builds new arrays, so values set in the inspector are replaced.
    /// </summary>
    public bool[] HasBought;
    public double[] prices;

    // Use this for initialization
    void Start ()
    {
        // The panel starts hidden, so the first click goes to the scene.
        GameInfo.SetActive(false);

        HasBought = new bool[14];
        HasBought[0] = true; //noir
        HasBought[1] = true; //hyper

        // Slots 2 to 13 start unbought, which leaves every perk past the first tier Locked until
        // its prerequisites are bought.
        for(int x = 2; x < 14; x++)
        {
            HasBought[x] = false;
        }

        prices = new double[14];
        // Prices are doubles printed after "$", so 1000 shows as $1000.
        prices[0] = 0; //noir
        prices[1] = 0; //hyper
        prices[2] = 1000; //1
        prices[3] = 3; //2
        prices[4] = 4; //3
        prices[5] = 5; //4
        prices[6] = 6; //5
        prices[7] = 7; //6
        prices[8] = 8; //7
        prices[9] = 9; //8
        prices[10] = 10; //-1
        prices[11] = 11; //-2
        prices[12] = 12; //-3
        prices[13] = 13; //-4

    }
	
	// Update is called once per frame
	void Update ()
    {
        // While the panel is open, clicks are ignored here, so pressing the panel's own buttons
        // does not also hit scene objects.
        if (!GameInfo.activeInHierarchy && Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // The ray reaches 100 units and the first collider hit decides by its tag; a Phone or
            // Sink hit does nothing.
            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.transform.gameObject.tag == "Door")
                {
                    // LoadScene finds the scene by this name among those in the build settings.
                    UnityEngine.SceneManagement.SceneManager.LoadScene("ProvingGround");
                }
                else if (hit.transform.gameObject.tag == "Laptop")
                {
                    // Opening the panel stops the raycasts above until close hides it again.
                    GameInfo.SetActive(true);
                }
                else if (hit.transform.gameObject.tag == "Phone")
                {

                }
                else if (hit.transform.gameObject.tag == "Sink")
                {

                }
            }
        }
            
        
    }

    public void close()
    {
        GameInfo.SetActive(false);
    }

    public void setDesc(string perk)
    {
        // Stored before matching, so an unknown code is still remembered while all three labels
        // keep their old text.
        selected = perk;

        if (perk.Equals("N1"))
        {
            // Both modes are owned from the start, so their button reads Unlocked and purchase
            // never acts on them.
            perkDesc.text = "NOIR MODE" + '\n' + '\n' + 
                            "Unlocks:" + '\n' +
                            "Creep, Crouch and starts the NOIR tree." + '\n' + '\n' +

                            "Not so much a skill as a frame of mind, enables all things silent and stealthy." + '\n' + '\n' +
                            "\"The professional's approach.\"";
            perkCost.text = "N/A";
            buyButton.text = "Unlocked";
        }
        else if (perk.Equals("H1"))
        {
            perkDesc.text = "HYPER MODE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "Run, Bash and starts the HYPER tree." + '\n' + '\n' +

                            "Not so much a skill as a frame of mind, enables all things smash and grabby." + '\n' + '\n' +
                            "\"Flippant fun for all the family.\"";
            perkCost.text = "N/A";
            buyButton.text = "Unlocked";
        }
        else if (perk.Equals("+1"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            // The cost is shown even when the perk is already unlocked.
            perkCost.text = "$" + prices[2];

            // First-tier perks "+1" to "+4" need nothing else, so the button only switches between
            // Purchase and Unlocked.
            if(!HasBought[2])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
        else if (perk.Equals("+2"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            perkCost.text = "$" + prices[3];
            if (!HasBought[3])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
        else if (perk.Equals("+3"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            perkCost.text = "$" + prices[4];
            if (!HasBought[4])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
        else if (perk.Equals("+4"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            perkCost.text = "$" + prices[5];
            if (!HasBought[5])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
        else if (perk.Equals("+5"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            perkCost.text = "$" + prices[6];
            // "+5" to "+8" each wait on one second-tier perk, "-1" to "-4" in order, so "+5" shows
            // Locked until slot 10 is bought.
            if (!HasBought[10])
            {
                buyButton.text = "Locked";
            }
            else if (!HasBought[6])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
        else if (perk.Equals("+6"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            perkCost.text = "$" + prices[7];
            if (!HasBought[11])
            {
                buyButton.text = "Locked";
            }
            else if (!HasBought[7])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
        else if (perk.Equals("+7"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            perkCost.text = "$" + prices[8];
            if (!HasBought[12])
            {
                buyButton.text = "Locked";
            }
            else if (!HasBought[8])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
        else if (perk.Equals("+8"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            perkCost.text = "$" + prices[9];
            // "+8" reads slot 13, the "-4" perk, before its own slot 9.
            if (!HasBought[13])
            {
                buyButton.text = "Locked";
            }
            else if (!HasBought[9])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
        else if (perk.Equals("-1"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            perkCost.text = "$" + prices[10];
            // Second-tier perks each need two first-tier ones: "-1" needs "+1" and "+2", "-2"
            // needs "+1" and "+3", "-3" needs "+2" and "+4", and "-4" needs "+3" and "+4".
            if(!HasBought[2] || !HasBought[3])
            {
                buyButton.text = "Locked";
            }
            else if (!HasBought[10])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
        else if (perk.Equals("-2"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            perkCost.text = "$" + prices[11];
            if (!HasBought[2] || !HasBought[4])
            {
                buyButton.text = "Locked";
            }
            else if (!HasBought[11])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
        else if (perk.Equals("-3"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            perkCost.text = "$" + prices[12];
            // "-3" checks slots 3 and 5, which are "+2" and "+4", and buying it at slot 12 unlocks
            // "+7".
            if (!HasBought[3] || !HasBought[5])
            {
                buyButton.text = "Locked";
            }
            else if (!HasBought[12])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
        else if (perk.Equals("-4"))
        {
            perkDesc.text = "TITLE" + '\n' + '\n' +
                            "Unlocks:" + '\n' +
                            "UNLOCKS" + '\n' + '\n' +

                            "DESCRIPTION" + '\n' + '\n' +
                            "\"QUOTE.\"";
            perkCost.text = "$" + prices[13];
            // Its prerequisites "+3" and "+4" sit in slots 4 and 5, and its own slot 13 gates
            // "+8".
            if (!HasBought[4] || !HasBought[5])
            {
                buyButton.text = "Locked";
            }
            else if (!HasBought[13])
            {
                buyButton.text = "Purchase";
            }
            else
            {
                buyButton.text = "Unlocked";
            }
        }
    }

    public void purchase()
    {
        // Buys the selected perk only when its button offers it, then shows it again so that the
        // button reads "Unlocked" and the perks that needed it unlock. "+1" to "+8" are 2 to 9,
        // and "-1" to "-4" are 10 to 13.
        if (buyButton.text == "Purchase")
        {
            // int.Parse accepts the leading sign, so "+3" gives 3 and sets slot 4, while "-2"
            // gives -2 and 9 - (-2) sets slot 11.
            int perk = int.Parse(selected);
            HasBought[perk > 0 ? perk + 1 : 9 - perk] = true;
            setDesc(selected);
        }
    }
}
