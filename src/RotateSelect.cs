/*
 * Spins the object about world y at 20 degrees per second while activa is set; RotateSelectAll
 * sets it.
 */
using UnityEngine;

public class RotateSelect : MonoBehaviour
{

    public bool activa;
    private float angle = 180;
    
    void Start()
    {

    }

    void Update()
    {

        if (activa)
        {

            transform.Rotate(new Vector3(0, 20 * Time.deltaTime, 0), Space.World);
            
        }
        
    }


}
