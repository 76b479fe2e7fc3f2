using UnityEngine;

public class RotaFire : MonoBehaviour {

    private float dist;
    // The object to aim at, set in the scene.
    public Transform postem;

	void Start () {
	
	}

    void Update()
    {
        transform.LookAt(postem);
    }


}
