/*
 * Acts as a forward-facing sensor that shoots the current level's enemy vehicle. Each frame a ray
 * is cast along the object's forward axis; hitting an Enemy-tagged collider turns the cone red
 * and, if no shot is pending, starts either the Fire cycle or the Level_Complete sequence
 * depending on the enemy's health bar. IsWait is the shared gate: it is set before either
 * coroutine starts, and only Rest_IsWait clears it, so shots are spaced out. Every per-level array
 * here is indexed by Selected_level directly, not by level minus one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Detection_Script : MonoBehaviour
{


public float Raycast_length;
 
public AudioSource audiosource;
public AudioClip GunFire_sound;

public GameObject EnemyhealthscriptObject;    
private bool IsWait;
public float fire_itensity;
 

  public GameObject Spark_particle;

  public GameObject[] Destoryed_car_mesh;
  public GameObject[] Original_car_mesh;

  public GameObject[]  Enemy_vehicle;   


 public GameObject[] Exploision_particles;
 public GameObject[] GameComplete_cameras;

 public GameObject TukTuk;
 public GameObject Cone;


    // Start is called before the first frame update
    void Start()
    {  
    }

    // Update is called once per frame
    void Update()
    {
     
 



     Debug.DrawRay(transform.position, transform.forward * Raycast_length, Color.red);
        RaycastHit hit;

        // The cone turns green only when the ray hits nothing; hitting a collider without the
        // Enemy tag leaves its previous color in place.
        if (Physics.Raycast(transform.position, transform.forward, out hit, Raycast_length))
        {


            if (hit.transform.gameObject.tag == "Enemy")
            {

            
                
              
                Cone.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.red);
                  



             if(IsWait==false)
             {
              IsWait=true;
                   // A bar whose z scale is exactly zero still gets fired on; only a negative z
                   // completes the level, for example 0.1 minus a 0.3 hit gives -0.2.
                   if(Enemy_vehicle[PlayerPrefs.GetInt("Selected_level")].GetComponent<EnemyHealthSystem>().health_live_bar.transform.localScale.z>=0f)
                 {
                 StartCoroutine("Fire");
                 }
                 else
                 {
                 // Level_Complete never starts Rest_IsWait, so IsWait stays set and this sequence
                 // runs only once.
                 StartCoroutine(Level_Complete());
                 }
             }



            }


        }
        else
        {
        Cone.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.green);


        }

 
    }



 IEnumerator Level_Complete()
 { 
     Enemy_vehicle[PlayerPrefs.GetInt("Selected_level")].GetComponent<NavMeshAgent>().enabled=false;
     Enemy_vehicle[PlayerPrefs.GetInt("Selected_level")].GetComponent<Path_controller_script>().enabled=false;
     TukTuk.GetComponent<Rigidbody>().isKinematic=true;
  
 


        Original_car_mesh[PlayerPrefs.GetInt("Selected_level")].SetActive(false);
        Destoryed_car_mesh[PlayerPrefs.GetInt("Selected_level")].SetActive(true); 
    



 Exploision_particles[PlayerPrefs.GetInt("Selected_level")].SetActive(true);

GameObject.Find("Blast").GetComponent<AudioSource>().Play();


Cone.SetActive(false);
yield return new WaitForSeconds(0.5f);

if(GameObject.Find("RCCMainCamera"))
{
GameObject.Find("RCCMainCamera").SetActive(false);
}

GameComplete_cameras[PlayerPrefs.GetInt("Selected_level")].SetActive(true);
yield return new WaitForSeconds(3f);
  
  GameObject.Find("Gameplay_Script").GetComponent<Gameplay_Script_Handler>().level_complete_dailoug();

 }





    IEnumerator Fire()
    {


        yield return new WaitForSeconds(0.3f);


        Enemy_vehicle[PlayerPrefs.GetInt("Selected_level")].GetComponent<EnemyHealthSystem>().Decrese_health();
        
        audiosource.PlayOneShot(GunFire_sound, 1f);


        Spark_particle.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        Spark_particle.SetActive(false);
        // One shot cycle takes 0.6 seconds plus fire_itensity before IsWait flips back to false
        // and the next hit can register.
        StartCoroutine(Rest_IsWait());


        




    }

    IEnumerator  Rest_IsWait()
    {
      yield return new WaitForSeconds(fire_itensity);

       IsWait=!IsWait;

    }




}
