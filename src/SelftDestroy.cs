/*
 * Destroys its object time seconds after Start, 1 s by default.
 */
using UnityEngine;

public class SelftDestroy : MonoBehaviour {

    public float time = 1f;
    
	void Start () {

        Destroy(gameObject, time);

    }

    void Update()
    {


    }


}
