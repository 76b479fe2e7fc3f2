/*
 * Aims the turret from the two turret axes, read each frame and applied each physics step.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RotTurret : MonoBehaviour {

    private float giroturreth;
    private float giroturretv;
    private float turnAmount;
    private float angle;
    public float turnSpeed = 180f;
    private int turnh;

    void Start()
    {

    }

    void Update()
    {

        giroturreth = CrossPlatformInputManager.GetAxis("Horizontal Turret");
        giroturretv = CrossPlatformInputManager.GetAxis("Vertical Turret");


    }

    void FixedUpdate()
    {

        Turn();

    }

    void Turn()
    {
        // Conversão matemàtica para calculo de um angulo intuitivo
        if (giroturreth > 0.1|| giroturreth < -0.1||giroturretv > 0.1 || giroturretv < -0.1)
        {
            // Input within 0.1 of zero on both axes leaves the turret as it is. Horizontal 1 with
            // vertical 0 aims at 0 degrees, and vertical 1 gives -90. Each step moves a fraction
            // of deltaTime times 2 toward the target.
            angle = Mathf.Atan2(giroturretv * -1, giroturreth) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, angle, 0), Time.deltaTime * 2);
            print(giroturreth);
        }
    }

}
