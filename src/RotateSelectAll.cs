/*
 * Runs the tank shop. Back and Next move sel through tanks 1 to 4, and Players shows the chosen
 * tank's name, stats and price, spins only its model and sets the carousel angle that Update eases
 * toward. Ownership is kept per tank as a 0 or 1 PlayerPrefs int, and gold under Gold. Select
 * either opens the buy confirmation, whose BotYes spends gold and marks the tank owned, or, for an
 * owned tank, saves sel minus 1 as tanques for MasterSpawn and loads the level scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RotateSelectAll : MonoBehaviour
{

    private float angle;
    public GameObject[] play1;
    private RotateSelect[] scriRotate;
    public Text nametank;
    public Text cost;
	public Text gold;
    public Text inftec;
	public GameObject nexta;
	public GameObject preva;
	public GameObject selec;
	public GameObject shure;
	public GameObject nomon;
	public int cosTopo;
	public int cosCrab;
	public int cosSG;
	public int cosRex;
	private int yourGold;
	/// <summary>
	/// Set by Players: 0 means unowned and affordable, 1 owned, 2 unowned and too costly; Select
	/// acts on 0 and 1 only.
	/// </summary>
	private int moneybuy;
	public AudioSource efectos;
	private int efect;
	public AudioSource music;

    /// <summary>
    /// A 1-based shop position; tanks 1 to 4 map to play1 entries 0 to 3 and to tanques values 0 to
    /// 3.
    /// </summary>
    private int sel = 1;


    void Start()
    {

		efect = PlayerPrefs.GetInt ("Sound",0);
	
		if (efect == 1) {

			music.Play ();
		}
		// ==================== CARREGA OS DADOS ==================
		// ========================================================
		yourGold = PlayerPrefs.GetInt("Gold" , 1500); // Ouro 
		gold.text = yourGold.ToString() + " G"; // ouro texto


		// ========================================================

        scriRotate = new RotateSelect[play1.Length];

        // play1 needs at least four entries, each with RotateSelect, since Players indexes
        // scriRotate up to 3.
        for (int i = 0; i < play1.Length; i++)
        {

            scriRotate[i] = play1[i].GetComponent<RotateSelect>();
        }

        sel = 1;
        Players();
    }



    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("ZTANK/Scenes/Home");
        }

        // Slerp by deltaTime each frame moves the carousel a share of the remaining turn, slowing
        // as it nears angle.
        transform.rotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(0, angle, 0), Time.deltaTime * 1f);

        

    }

    void Players()
    {
        
        // Each case switches off all spinners before turning on its own, so only the shown tank
        // spins.
        switch (sel)
        {
            case 1:
			
			// A missing key reads as 0, not owned.
			int topo = PlayerPrefs.GetInt ("Topo");

                for (int i = 0; i < play1.Length ; i++)
                {
                    scriRotate[i].activa = false;
                }

                scriRotate[0].activa = true;
                angle = 0;
                nametank.text = "TANK TOPO";

			// With 1500 gold and a cost of 2000, an unowned tank gets the need-more-gold label and
			// moneybuy 2.
			if (topo == 0 && yourGold >= cosTopo) {

				cost.text = "COST: " + cosTopo.ToString() + " G";
				moneybuy = 0;

				}

			if (topo == 1 ) {

				cost.text = "READY";
				moneybuy = 1;

			}
			if (topo == 0 && yourGold < cosTopo) {

				cost.text = "COST: " + cosTopo.ToString() + " G YOUR NEED MORE GOLD";
				moneybuy = 2;

			}

                inftec.text = "Axes num. =  1\t  Speed = 100m/s\tPower = 300P\tHealth =  100H";
			// Arrows hide at the ends: no previous on tank 1, no next on tank 4.
			preva.SetActive (false);
			nexta.SetActive (true);
			selec.SetActive (true);

                break;

            case 2:

			
			int crab = PlayerPrefs.GetInt ("Crab");

			for (int i = 0; i < play1.Length ; i++)
			{
				scriRotate[i].activa = false;
			}

			scriRotate[1].activa = true;
			angle = 90;
			nametank.text = "TANK CRAB";
			if (crab == 0 && yourGold >= cosCrab) {

				cost.text = "COST: " + cosCrab.ToString() + " G";
				moneybuy = 0;

			}

			if (crab == 1 ) {

				cost.text = "READY";
				moneybuy = 1;

			}
			if (crab == 0 && yourGold < cosCrab) {

				cost.text = "COST: " + cosCrab.ToString() + " G YOUR NEED MORE GOLD";
				moneybuy = 2;

			}

			
			inftec.text = "Axes num. =  2\t  Speed = 100m/s\tPower = 500P\tHealth =  200H";
			preva.SetActive (true);
			nexta.SetActive (true);
          	selec.SetActive (true);

                break;

            case 3:

			int sg = PlayerPrefs.GetInt ("Sg");

			for (int i = 0; i < play1.Length ; i++)
			{
				scriRotate[i].activa = false;
			}

			scriRotate[2].activa = true;
			angle = 180;
			nametank.text = "TANK SPEEDY GONZALES";

			if (sg == 0 && yourGold >= cosSG) {

				cost.text = "COST: " + cosSG.ToString() + " G";
				moneybuy = 0;

			}

			if (sg == 1 ) {

				cost.text = "READY";
				moneybuy = 1;

			}
			if (sg == 0 && yourGold < cosSG) {

				cost.text = "COST: " + cosSG.ToString() + " G YOUR NEED MORE GOLD";
				moneybuy = 2;

			}


			inftec.text = "Axes num. =  3\t  Speed = 200m/s\tPower = 500P\tHealth =  200H";
			preva.SetActive (true);
			nexta.SetActive (true);
			selec.SetActive (true);

                break;

            case 4:

			int rex = PlayerPrefs.GetInt ("Rex");

			for (int i = 0; i < play1.Length ; i++)
			{
				scriRotate[i].activa = false;
			}

			scriRotate[3].activa = true;
			angle = 270;
			nametank.text = "TANK REX";

			if (rex == 0 && yourGold >= cosRex) {

				cost.text = "COST: " + cosRex.ToString() + " G";
				moneybuy = 0;

			}

			if (rex == 1 ) {

				cost.text = "READY";
				moneybuy = 1;

			}
			if (rex == 0 && yourGold < cosRex) {

				cost.text = "COST: " + cosRex.ToString() + " G YOUR NEED MORE GOLD";
				moneybuy = 2;

			}

			inftec.text = "Axes num. =  3\t  Speed = 90m/s\tPower = 3000P\tHealth =  1000H";
			preva.SetActive (true);
			nexta.SetActive (false);
	        selec.SetActive (true);

                break;
        }

       

    }

    public void Back()
    {

        // sel stays within 1 to 4; at an end the press just redraws the same tank.
        if (sel > 1)
        {
            sel = sel - 1;
            
            print("back " + sel);
        }


        Players();
    }

    public void Next()
    {

        if (sel < 4)
        {
            sel = sel + 1;
           
            print("next " + sel);
        }

        Players();
    }

	public void Select(){


		// With moneybuy 2, pressing select does nothing.
		if (moneybuy == 0) {

			AreyouShure ();
		
		}


		if (moneybuy == 1) {
			
			// Stored 0-based: MasterSpawn uses it as the players index and lifts index 3.
			PlayerPrefs.SetInt ("tanques",(sel -1));
			SceneManager.LoadScene ("ZTANK/Scenes/Select_SC_01");
		}


    }


	public void AreyouShure(){

		shure.SetActive (true);
		preva.SetActive (false);
		nexta.SetActive (false);
		selec.SetActive (false);


	}

	/// <summary>
	/// Cost comes off the cached yourGold, which is saved and shown before Players redraws. Players
	/// runs last so the arrows shown just above are hidden again at the ends and the label turns to
	/// READY.
	/// </summary>
	public void BotYes(){

		if (efect == 1) {

			efectos.Play ();
		}
		
		print ("select " + (sel -1));
		shure.SetActive (false);
		preva.SetActive (true);
		nexta.SetActive (true);
		selec.SetActive (true);

		if (sel == 1) {
		

			yourGold = yourGold - cosTopo;
		
			PlayerPrefs.SetInt ("Gold", yourGold);

		PlayerPrefs.SetInt("Topo",1);
			gold.text = yourGold.ToString() + " G";
			Players ();

		}

		if (sel == 2) {
			
			yourGold = yourGold - cosCrab;

			PlayerPrefs.SetInt ("Gold", yourGold);

			PlayerPrefs.SetInt("Crab",1);

			gold.text = yourGold.ToString() + " G";
			Players ();

		}

		if (sel == 3) {

			yourGold = yourGold - cosSG;

			PlayerPrefs.SetInt ("Gold", yourGold);

			PlayerPrefs.SetInt("Sg",1);

			gold.text = yourGold.ToString() + " G";
			Players ();

		}

		if (sel == 4) {

			yourGold = yourGold - cosRex;

			PlayerPrefs.SetInt ("Gold", yourGold);

			PlayerPrefs.SetInt("Rex",1);

			gold.text = yourGold.ToString() + " G";
			Players ();

		}


	}

	public void BotNot(){
		
		shure.SetActive (false);

		// Mirrors Players: the arrows come back except at the ends.
		if(sel != 1){  preva.SetActive (true);}
		if(sel != 4){ nexta.SetActive (true);}
		 
		selec.SetActive (true);

	}

}
