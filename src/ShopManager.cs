/*
 * Runs a shop scene for ships and tunnel tiles, paying from credits saved in PlayerPrefs under
 * "cash". Ownership is an int flag of 1 stored under the ship or tile name. Start restores the
 * saved tile and ship, then fills the first stats panel. Picking a ship sets chosenModel, shows
 * only its model when owned, flies the matching display model in and alternates between two stats
 * panels. Navigation buttons hand panel swaps and camera moves to PanelHandler.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;
using Holoville.HOTween;



public class ShopManager : MonoBehaviour {

    //ktore statki mamy w sklepie pod dana karta
    public GameObject[] myModels;
    //ktore tunele mamy w sklepie pod dana karta
    public TileStats[] myTiles;

    public Material myMat;
    public AudioSource myAudioSource;
    public SmoothChangeScene mySmoothChangeScene;


    public int credits;

    public ShipStats chosenModel;
    public TileStats chosenTile;

    public  GameObject purchaseEffect;
    public GameObject noMoneyPanel;
    public GameObject purchasedPanel;

    public Slider sliderAgility;
    public Slider sliderPower;
    public Slider sliderSpeed;
    public Slider sliderWeigth;

    public Text myCashLabel;
    public Text priceLabel;

    public Text priceLabelTile;

    public Button buyButton;
    public Button buyButtonTile;

    public GameObject modelPanel;
    public GameObject navPanel;
    public GameObject tilePanel;

    public PanelHandler myPanelManager;

    public System.Collections.Generic.List<GameObject> statsPanels;
    
    /// <summary>
    /// Index of the stats panel shown next, toggling 0 and 1; statsPanels therefore needs at least
    /// two entries.
    /// </summary>
    private int _statsPanelCounter;
    private int _lastStatsPanelCounter;
    public Vector3 hiddenPos;
    public Vector3 showedPos;


    public Transform endPos;
    public Transform startPos;
    public Transform stopPos;

    public GameObject[] flyModels;
    /// <summary>
    /// Must already be set before the first pick, since FlyHandler always sends it out.
    /// </summary>
    public GameObject _currFlyModel;

    public MyStore myStore;

    public int myInt;

    public void Start()
    {
        mySmoothChangeScene.In();

        // Marks the default ship owned on every start, so the default choice always passes
        // CheckIfOwned.
        PlayerPrefs.SetInt("SkyReaver", 1);  //repair odporonosciowy jak gra zostanie wyczyszczona

        // Restores the saved tile, or "round", and applies its texture to myMat.
        PickTile(PlayerPrefs.GetString("chosenTile", "round"));


        // Missing savings read as 0; SetMoney writes the value back and updates the label.
        credits = PlayerPrefs.GetInt("cash", 0);
        
        SetMoney();

        if (PlayerPrefs.GetInt("music", 1) == 0)
        {
            myAudioSource.enabled = false;
        }

        // chosenModel must be assigned beforehand because its shipName is read; if it already
        // matches the saved name, only the other models are switched off.
        PickModelOnQuit ( PlayerPrefs.GetString("chosenModel", "SkyReaver" ) );


        // The counter is 0 here, so panel 0 gets the restored ship's stats.
        SetStats((statsPanel)statsPanels[_statsPanelCounter].GetComponent(typeof(statsPanel)));
    }

    public void Update()
    {
        
    }

    public void Buy()
    {
        Debug.Log("Test buy");
        // The purchase goes through Soomla's StoreInventory with an ID from MyStore; credits here
        // are not touched.
        StoreInventory.BuyItem(MyStore.MUFFIN_CURRENCY.ID);
    }

    System.Collections.IEnumerator ShowInfoPanel(GameObject panel)
    {
        // The panel slides to y 75 over 1.5 s, waits, slides to y 505 over 1 s, waits, and is
        // hidden after 2.5 s.
        panel.active = true;
        HOTween.To(panel.transform, 1.5f, "localPosition", new Vector3(0, 75, 0));
        yield return new WaitForSeconds(1.5f);
        HOTween.To(panel.transform, 1.0f, "localPosition", new Vector3(0, 505, 0));
        yield return new WaitForSeconds(1);

        panel.active = false;
    }


    public void SetMoney()
    {
        // Saving on every change keeps the stored value equal to credits.
        PlayerPrefs.SetInt("cash", credits);
        myCashLabel.text = credits.ToString();
    }


    void  FlyHandler ( string name  )
	{
        

        foreach (GameObject item in flyModels)
	    {
            // The matching model eases in to stopPos; the previous one leaves via endPos, rises to
            // y 600, crosses to the startPos column and drops to startPos for reuse.
            if (item.name == name)
            {
                var twn = HOTween.To(item.transform, 1.5f, new TweenParms().
                    Prop("position", stopPos.position).Ease(EaseType.EaseOutQuart)
                    
                    );
                var sequence = new Sequence();
                sequence.Append(HOTween.To(_currFlyModel.transform, 0.5f, "position", endPos.position));
                sequence.Append(HOTween.To(_currFlyModel.transform, 0.1f, "position", new Vector3(endPos.position.x, 600, endPos.position.z )));
                sequence.Append(HOTween.To(_currFlyModel.transform, 0.1f, "position", new Vector3(startPos.position.x, 600, startPos.position.z)));
                sequence.Append(HOTween.To(_currFlyModel.transform, 0.5f, "position", startPos.position));

                sequence.Play();

                // Set after building the sequence so the outgoing tween targets the old model.
                _currFlyModel = item;
                
            }
	    }
	}


    public void PickModel(string name)
    {
        //lokalna wersja PickModel

        Debug.Log("pickuje " + name + chosenModel);

        
        int i = 0;
        foreach (GameObject j in myModels)
        {
            if ( j.name == name )   //	sprawdza czy name = jego nazwa 
            {
                // Re-picking the current ship does nothing, neither stats nor fly animation.
                if (chosenModel.shipName != name)
                {
                    chosenModel = (ShipStats)j.GetComponent("ShipStats");   //	zmienia mi chosenModel na ten co idzie
                    // An unowned ship is still previewed by stats and fly model, but its scene
                    // model is not activated and the choice is not saved.
                    if ( CheckIfOwned()  )
                    {
                        PlayerPrefs.SetString("chosenModel", name);
                        Debug.Log(" tmp to " + j);
                        myModels[i].active = true;          //	odpala mi obiekt
                    }
                    else
                    {
                        Debug.Log("nie posiadam");
                    }
                    // Fills the alternate panel and slides it in for the new ship.
                    StatsPanelHandler();
                    FlyHandler(name);
                }
                else
                {
                    Debug.Log(" wybralem to samo ");
                }
            }
            else
            {
                myModels[i].active = false;  //	wylacza mi reszte miodeli
            }
        i++;
        }
    }

    /// <summary>
    /// Same as PickModel(string) without the stats panel swap; Start and NavPanel use it to restore
    /// the saved ship.
    /// </summary>
    public void PickModelOnQuit( string name )
    { 

        //lokalna wersja PickModel

        Debug.Log("pickuje " + name + chosenModel);


        int i = 0;
        foreach (GameObject j in myModels)
        {
            if (j.name == name)   //	sprawdza czy name = jego nazwa 
            {
                if (chosenModel.shipName != name)
                {
                    chosenModel = (ShipStats)j.GetComponent("ShipStats");   //	zmienia mi chosenModel na ten co idzie
                    if (CheckIfOwned())   
                    {
                        PlayerPrefs.SetString("chosenModel", name);
                        Debug.Log(" tmp to " + j);
                        myModels[i].active = true;          //	odpala mi obiekt
                    }
                    else
                    {
                        Debug.Log("nie posiadam");
                    }
                 
                    FlyHandler(name);
                }
                else
                {
                    Debug.Log(" wybralem to samo ");
                }
            }
            else
            {
                myModels[i].active = false;  //	wylacza mi reszte miodeli
            }
            i++;
        }
    }


	/// <summary>
	/// Activates the model matching chosenModel and saves it; used after a purchase, when the ship
	/// is owned.
	/// </summary>
	public void  PickModel()
	{
	    int i = 0;
	    foreach (GameObject j in myModels)
	    {
            if (j.name == chosenModel.shipName)   //	sprawdza czy name = jego nazwa 
            {
                myModels[i].active = true;
                PlayerPrefs.SetString("chosenModel",chosenModel.shipName);
            }
	        else
	        {
                myModels[i].active = false;  //	wylacza mi reszte miodeli
	        }
            
            i ++;
	    }
	}


    //kup model ( + stworz efekt )
    public void BuyModel()
    {
        // Equal credits suffice: 500 credits buy a 500-credit ship and leave 0.
        if (credits >= chosenModel.price)
        {
            credits -= chosenModel.price;
            PlayerPrefs.SetInt(chosenModel.shipName, 1);
            Instantiate(purchaseEffect, new Vector3(stopPos.position.x, stopPos.position.y -5, stopPos.position.z), purchaseEffect.transform.rotation);
            SetMoney();

            // StatsPanelHandler has already advanced the counter, so 1 - counter is the visible
            // panel: after showing panel 0 the counter is 1 and 1 - 1 = 0.
            SetStats((statsPanel)statsPanels[1 - _statsPanelCounter].GetComponent(typeof(statsPanel)));
            

            PickModel();

            Debug.Log("kupileeeeeeeeeeem");
            StartCoroutine(ShowInfoPanel(purchasedPanel));
        }
        else
        {
            Debug.Log("brak hajsu");
            StartCoroutine(ShowInfoPanel(noMoneyPanel));
        }
    }

    /// <summary>
    /// Names containing "?" count as unreleased: sliders are filled but buying is disabled and the
    /// label ends as "???".
    /// </summary>
    void SetStats(statsPanel myStatsPanel)
    {
        //ustawia slajdery i przycisk na stats panelu

        if (chosenModel.shipName.Contains("?"))
        {
            myStatsPanel.sliderAgility.value = chosenModel.agility;
            myStatsPanel.sliderPower.value = chosenModel.power;
            myStatsPanel.sliderSpeed.value = chosenModel.speed;
            myStatsPanel.sliderWeigth.value = chosenModel.weigth;
            myStatsPanel.buyButton.enabled = false;
            myStatsPanel.priceLabel.text = "not realeased";
            myStatsPanel.priceLabel.text = "???";
            
        }
        else
        {
            myStatsPanel.sliderAgility.value = chosenModel.agility;
            myStatsPanel.sliderPower.value = chosenModel.power;
            myStatsPanel.sliderSpeed.value = chosenModel.speed;
            myStatsPanel.sliderWeigth.value = chosenModel.weigth;
            if ( CheckIfOwned()  )
            {
                myStatsPanel.buyButton.enabled = false;
                myStatsPanel.priceLabel.text = "owned";
            }
            else
            {
                myStatsPanel.buyButton.enabled = true;
                myStatsPanel.priceLabel.text = chosenModel.price.ToString();
            }
        }
    }

    bool CheckIfOwned()
    {
        // Only a stored 1 counts; a missing key reads 0.
        return PlayerPrefs.GetInt(chosenModel.shipName, 0) == 1;
    }


    public void PickTile(string name)
    {
        // An unknown name changes nothing; a matching tile is previewed even when unowned, but
        // saved only when owned.
        foreach (TileStats item in myTiles)
        {
            if (item.tileName == name)
            {
                chosenTile = item;

                if ( CheckIfTileOwned()  ) PlayerPrefs.SetString("chosenTile", name);

                SetTileStats();
            }
        }
    }

    void SetTileStats()
    {
        priceLabelTile.text = chosenTile.price.ToString();
        // Writes to the shared material, so the previewed texture shows wherever myMat is used.
        myMat.mainTexture = chosenTile.myTexture;
        if ( CheckIfTileOwned() )
        {
            buyButtonTile.enabled = false;
            priceLabelTile.text = "owned";
        }
        else
        {
            buyButtonTile.enabled = true;
            priceLabelTile.text = chosenTile.price.ToString();
        }
    }
    bool CheckIfTileOwned()
    {
        Debug.Log(chosenTile.tileName);
        return PlayerPrefs.GetInt(chosenTile.tileName, 0) == 1;
    }

    public void BuyTile()
    {
        if (credits >= chosenTile.price)
        {
            credits -= chosenTile.price;
            // The tile's name is its ownership key, so two tiles with the same name share
            // ownership.
            PlayerPrefs.SetInt ( chosenTile.tileName , 1);
            Debug.Log(chosenTile.tileName);
            Instantiate(purchaseEffect, purchaseEffect.transform.position, purchaseEffect.transform.rotation);
            SetMoney();
            SetTileStats();
            // Picking again after buying saves the tile as the chosen one.
            PickTile(chosenTile.tileName);
            StartCoroutine(ShowInfoPanel(purchasedPanel));
        }
        else StartCoroutine(ShowInfoPanel(noMoneyPanel));
    }


    public void StatsPanelHandler()
    {
        //sets which statsPanel shows up, calls some methods

        ShowStatsPanel(_statsPanelCounter);
        // The panel is filled in the same call that starts its slide-in.
        SetStats((statsPanel)statsPanels[_statsPanelCounter].GetComponent(typeof(statsPanel)));
        _statsPanelCounter++;
        // Toggles 0 and 1: 0 becomes 1, 1 becomes 0.
        _statsPanelCounter %= 2;
    }

    public void ShowStatsPanel(int i)  //statspanels enter and leave the screen
    {
        HOTween.To(statsPanels[i].transform, 0.5f, "localPosition", showedPos);
        // The two panels swap in 0.5 s; i must be 0 or 1.
        HOTween.To(statsPanels[1 - i].transform, 0.5f, "localPosition", hiddenPos);
    }


    public void NavPanel()
    {
        Debug.Log(chosenModel);
        // Re-reading saved choices drops any preview of an unowned ship or tile before leaving.
        PickModelOnQuit(PlayerPrefs.GetString("chosenModel", "SkyReaver"));
        PickTile(PlayerPrefs.GetString("chosenTile", "round"));
        myPanelManager.ShowPanel(navPanel);

        myPanelManager.MoveCamera("navPoint"); //name must match with cameraPoint name
    }

    public void ModelPanel()
    {
        myPanelManager.ShowPanel(modelPanel);
        // The camera point names must match the CameraTravel object names.
        myPanelManager.MoveCamera("modelPoint");
    }

    public void TilePanel()
    {
        myPanelManager.ShowPanel(tilePanel);
        myPanelManager.MoveCamera("tilesPoint");
    }

    public void Quit()
    {
        mySmoothChangeScene.Out(0);
        
    }
}
