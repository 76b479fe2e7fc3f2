using UnityEngine;

public class RotaFire : MonoBehaviour {

    private float dist;
    private Transform postem;

	void Start () {
	
	}

    void Update()
    {
        transform.LookAt(postem);
        // posição temporária para apontar para objeto no mesmo plano
        postem = transform;
    }


}
