/*
 * Keeps a tank's health and mirrors it on an optional slider. TakeDamage subtracts each hit, and
 * the first time health falls below 1 OnDeath runs. OnDeath sets diedP on the MasterSpawn found on
 * the MainCamera object, disables the box collider, plays the explosion and destroys the tank 0.2
 * s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public float m_StartingHealth = 100f;         
    public Slider m_Slider;                       
    public Image m_FillImage;                     
    public ParticleSystem explosionParticles;    

    private MasterSpawn spawn;

    private float m_CurrentHealth;               
    private bool m_Dead;                          

    private BoxCollider box;


    void Awake()
    {
        // Garantir que variable possa receber componeny e poder ser usado
        spawn = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MasterSpawn>();
        box = GetComponent<BoxCollider>();
    }


    void OnEnable()
    {

        m_CurrentHealth = m_StartingHealth;
        m_Dead = false;
        if(m_Slider) m_Slider.value = m_CurrentHealth;
    }

    public void TakeDamage(float amount)
    {
        m_CurrentHealth -= amount;

        if (m_Slider) m_Slider.value = m_CurrentHealth;

        // m_Dead stops later hits from repeating the death; 100 minus 99.5 leaves 0.5, which
        // already counts.
        if (m_CurrentHealth < 1 && !m_Dead)
        {
            OnDeath();
        }
    }

    void OnDeath()
    {
        m_Dead = true;

        spawn.diedP = true;

        box.enabled = false;

        // Detached so the explosion outlives the tank, then removed after its main duration.
        explosionParticles.transform.parent = null;
        explosionParticles.Play();

        var main = explosionParticles.main;
        Destroy(explosionParticles.gameObject, main.duration);

        Destroy(gameObject, 0.2f);

    }
}
