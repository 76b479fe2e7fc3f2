/*
 * Forwards a click on this object to Playing, setting its seleccion to card only while it waits in
 * push1 or push2.
 */
using UnityEngine;

public class PushSelect : MonoBehaviour
{
    public GameObject card;
    private Playing playing;

    private void Awake()
    {
        playing = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Playing>();
    }


    void Start()
    {
        
    }

    void OnMouseDown()
    {
        
        if (playing.estado == "push1" || playing.estado == "push2")
        {
            playing.seleccion = card;
        }

        


    }
}
