/*
 * Runs a card-matching round as a string state machine in Update. Start shuffles card positions
 * and reads sound and difficulty, and PushSelect sets seleccion on a click. Through push,
 * seleccion, abre and cierra states the code reveals two cards, shows each enlarged in acerc for
 * timopen seconds, then compares tags in evaluar. Once pares reaches half the card count the state
 * is fin, and after 5 s LoadNext replays or advances.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Playing : MonoBehaviour
{

	public string estado; 
    public GameObject[] naipe;
	public GameObject tempo;
	public GameObject acerc;
	public GameObject seleccion;
	public GameObject imagsound;

	public bool relo;
	public bool soni;
	public AudioClip parsound;
	public AudioClip winsound;

	private Sprite zoon;
    private int azar;
	private int pares;
	private GameObject carta1;
	private GameObject carta2;
	private string tag1;
	private string tag2;
	private float contsec;
    private AudioSource tomAudio;
    private float timopen = 2;


    void Start()
    {
        // Each card swaps positions with a random card, using tempo's transform as the holder;
        // azar may equal i, which leaves the card in place.
        for (int i = 0; i < naipe.Length; i++)
        {

            azar = Random.Range(0, naipe.Length);
			tempo.transform.position = naipe[i].transform.position;
			naipe[i].transform.position = naipe[azar].transform.position;
			naipe[azar].transform.position = tempo.transform.position;

        }

		// The saved sound setting; the soni field keeps it for Son.
		int sound = PlayerPrefs.GetInt ("Sound", 1);
        tomAudio = GetComponent<AudioSource>();
		estado = "push1";

		if (sound == 1) {

			imagsound.GetComponent<Toggle> ().isOn = true;
			tomAudio.enabled = true;
		}

		if (sound == 0) {

			tomAudio.enabled = false;
			imagsound.GetComponent<Toggle> ().isOn = false;
		}
		soni = sound == 1;

		int dif = PlayerPrefs.GetInt ("Difi",1);

		// Difficulty 1, 2 and 3 show each card for 2, 1 and 0.5 s; any other value keeps 2.
		if (dif == 1) {
			
			timopen = 2;

		}

		if (dif == 2) {

			timopen = 1;

		}

		if (dif == 3) {

			timopen = 0.5f;

		}


    }

	void Update(){
		
		switch(estado){

		case "push1":
			if (seleccion != null) {
				// A move starts only when a card was clicked and the mouse button went down this
				// frame.
				if (Input.GetKeyDown (KeyCode.Mouse0) && estado == "push1") {
					estado = "seleccion1";
				}
			}
			break;

		case "push2":
			if (seleccion != null) {
				if (Input.GetKeyDown (KeyCode.Mouse0) && estado == "push2") {
					// Clicking the first card again does not count as the second pick.
					if (seleccion != carta1) {
						estado = "seleccion2";
					}
				}
			}
			break;

		case "seleccion1":

			carta1 = seleccion;
			tag1 = seleccion.tag;
			// The picked card's sprite goes to sorting order 8; a mismatch in evaluar sets it to
			// 7.
			carta1.GetComponentInChildren<SpriteRenderer> ().sortingOrder = 8;


			estado = "abre1";
			break;

		case "seleccion2":

			carta2 = seleccion;
			tag2 = seleccion.tag;
			carta2.GetComponentInChildren<SpriteRenderer> ().sortingOrder = 8;
			estado = "abre2";
			break;

		case "abre1":

			DestCart ();
			// Clearing seleccion makes push2 wait for a fresh click instead of reusing the first
			// card.
			seleccion = null;
			estado = "cierra1";
			break;

		case "cierra1":

			Maketime (timopen);
			break;

		case "abre2":

			DestCart ();
			seleccion = null;
			estado = "cierra2";
			break;

		case "cierra2":

			Maketime (timopen);
			break;

		case "evaluar":

			// Matched cards lose their 2D colliders so they can no longer be clicked, and pares
			// grows by one.
			if (tag1 == tag2) {
				
				tomAudio.PlayOneShot (parsound, 0.5f);
				carta1.GetComponentInChildren<BoxCollider2D> ().enabled = false;
				carta2.GetComponentInChildren<BoxCollider2D> ().enabled = false;
				pares++;
				carta1 = null;
				carta2 = null;
				tag1 = null;
				tag2 = null;
				estado = "push1";

			} else {
				carta1.GetComponentInChildren<SpriteRenderer> ().sortingOrder = 7;
				carta2.GetComponentInChildren<SpriteRenderer> ().sortingOrder = 7;
				estado = "push1";

			}

			break;


		case "fin":

			Maketime (5);
			break;


		}

		// With 12 cards the round ends at 6 pairs; the estado check keeps the win sound from
		// replaying on each frame of fin.
		if (pares == naipe.Length / 2 && estado != "fin" ) {
			
			tomAudio.PlayOneShot (winsound, 0.5f);
			print (" FELICIDADES  ");
			estado = "fin";
	
		}

    }


    public void DestCart()
    {


        zoon = seleccion.GetComponentInChildren<SpriteRenderer>().sprite;
        acerc.GetComponent<Image>().sprite = zoon;
		acerc.GetComponent<Image> ().enabled = true;
    

	      }

	public void Maketime(float lim){

		// contsec is shared by every wait and reset only once lim is passed, so each wait starts
		// from zero.
		contsec += Time.deltaTime;


		if (contsec > lim) {

			acerc.GetComponent<Image> ().enabled = false;
			contsec = 0;

			if (estado == "cierra1") {
				estado = "push2";
			
			}

			if (estado == "cierra2") {
				estado = "evaluar";

			}

			if (estado == "fin") {
				
				LoadNext ();
			}


		}



	}

    public void LoadNext()
    {
        Scene activeScene = SceneManager.GetActiveScene();

        int lev = PlayerPrefs.GetInt("Level", 1);

        if (activeScene.buildIndex + 1 > lev)
        {
            PlayerPrefs.SetInt("Level", activeScene.buildIndex + 1);
        }

        // relo, toggled by Rel, replays the current scene; otherwise the next build index loads.
        // Level is raised first either way.
        if (relo)
        {
            SceneManager.LoadScene(activeScene.buildIndex);
        }

        else if (!relo)
            SceneManager.LoadScene(activeScene.buildIndex + 1);

    }

	public void Rel(){

		if (relo) {

			relo = false;
		} else if (!relo) {

			relo = true;

		} 

		print (relo);
	}

    /// <summary>
    /// Keeps soni, the AudioSource and the toggle image in step.
    /// </summary>
    public void Son()
    {

        if (soni)
        {
            soni = false;
            tomAudio.enabled = false;
			imagsound.GetComponent<Toggle> ().isOn = false;
        }
        else if (!soni)
        {
            soni = true;
            tomAudio.enabled = true;
			imagsound.GetComponent<Toggle> ().isOn = true;

        }


    }


}
