/*
 * Runs a level: Awake spawns the tank whose saved tanques value indexes players, and Update shows
 * game over when PlayerHealth sets diedP, loads home on Escape, and while numEnemys is below 1
 * counts gold up to bonus. LoadNext then saves Level and Gold and loads the next build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MasterSpawn : MonoBehaviour {
	public GameObject[] players;

	public Transform origin;
	public Text stageUI;
	private int play;
	private float ajus;
	public int numEnemys;
	public int bonus;
	public AudioSource bonusplay;
	public AudioClip audiobonus;
	public AudioClip audioGO;
	public Text gold;

	private int number;
	private float secondsCounter;
	private float secondsToCount = 0.05f;
	private int efect;
	public bool diedP;

	void Awake () {

		play = PlayerPrefs.GetInt ("tanques",0);

		// Tank index 3 spawns 0.5 units higher on y than the origin; the others spawn at it.
		if (play == 3) {

			ajus = 0.5f;

		} else {

			ajus = 0;
		}

		Spawn ();

	}

	public void Start() {
		
		efect = PlayerPrefs.GetInt ("Sound",0);

		gold.enabled = false;

		InvokeRepeating ("Turnoffstage", 1, 1);

	
	}

	private void Update() {

		if (diedP) {

			DiedPlayer ();
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {

			SceneManager.LoadScene ("ZTANK/Scenes/Home");
		}

		if (numEnemys < 1) {
			
			BonusGold ();
		}

	}


	void Spawn () {
		Instantiate (players[play],new Vector3 (origin.position.x,origin.position.y + ajus,origin.position.z),origin.rotation);
	}

	public void Chekin() {

		numEnemys++;
	}

	public void BonusGold(){


		gold.enabled = true;
		secondsCounter += Time.deltaTime;

		// The count gains one step per 0.05 s of frame time, at most one per frame, so a bonus of
		// 100 takes about 5 s.
		if (secondsCounter >= secondsToCount) {
			secondsCounter = 0f;
			number++;


			if (efect == 1) {
				
				bonusplay.clip = audiobonus;
				
				bonusplay.Play ();
			}

		}

		gold.text = "GOLD " + number.ToString ();

		if (number == bonus) {

			LoadNext ();
		}
	}

	public void LoadNext()
	{
		Scene activeScene = SceneManager.GetActiveScene ();

		int lev = PlayerPrefs.GetInt("Level", 1);

		// Level only rises: at build index 3 with Level 2 saved it becomes 4.
		if (activeScene.buildIndex + 1 > lev) {
			PlayerPrefs.SetInt ("Level", activeScene.buildIndex + 1);
		}

		// A missing Gold key reads as the 1500 starting gold of the tank shop before the bonus is added.
		int gol = PlayerPrefs.GetInt ("Gold", 1500);
		gol = gol + bonus;
		PlayerPrefs.SetInt ("Gold", gol);
		SceneManager.LoadScene(activeScene.buildIndex + 1);

	}

	public void DiedPlayer(){


		// Cleared first so the game-over sound plays once per death rather than every frame.
		diedP = false;

		if (efect == 1) {

			bonusplay.clip = audioGO;

			bonusplay.Play ();
		}

	gold.enabled = true;
	gold.text = "G A M E  O V E R";
	}

	public void Turnoffstage(){

		stageUI.enabled = false;

	}

}
