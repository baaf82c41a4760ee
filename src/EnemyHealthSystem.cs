/*
 * Tracks an enemy's health as the z scale of health_live_bar. Start puts a random per-hit
 * decrement into Max_health according to the first set flag among basic_health, Simple_health and
 * Armour_health. Both Decrese_health calls and Player trigger contacts start the matching
 * coroutine, which waits Fire_rate seconds and then shrinks the bar.
 */
using System.Collections;  
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealthSystem : MonoBehaviour
{

  

 public float Max_health;
 public bool basic_health;
 public bool Simple_health;
 public bool Armour_health;
 public GameObject health_live_bar;
 
 public float Fire_rate;


 

    // Start is called before the first frame update
    void Start()
    {
        // Despite its name, Max_health is the amount removed per hit, and basic enemies lose the
        // most per hit while Armour ones lose the least. With none of the flags set, no decrease
        // is ever applied.
        if(basic_health)
 {

 Max_health=Random.Range(0.2f,0.5f);

 }
 else if(Simple_health)
 {
 Max_health=Random.Range(0.05f,0.09f);
 }
 else if(Armour_health)
 {
 Max_health=Random.Range(0.01f,0.05f);
 }

    }

    // Update is called once per frame
    void Update()
    {
     
    }




     public void  Decrese_health()

    {




       if(basic_health)
 {


      StartCoroutine(basic_health_Decrease());


 }
 else if(Simple_health)
 {

 StartCoroutine(Simple_health_Decrease());
 }
 else if(Armour_health)
 {

 StartCoroutine(Armour_health_Decrease());
 }




    }


     IEnumerator  basic_health_Decrease()
 {


 yield return new WaitForSeconds(Fire_rate);

       // Subtraction happens only while z is positive, so the bar can end below zero: starting
       // from 1 with a 0.3 decrement it goes to 0.7, 0.4, 0.1, then -0.2.
       if(health_live_bar.transform.localScale.z>0)
       {
           print("decreasing health");
        health_live_bar.transform.localScale=new Vector3(health_live_bar.transform.localScale.x,health_live_bar.transform.localScale.y,
        health_live_bar.transform.localScale.z-Max_health);


        } 




 }


 IEnumerator  Simple_health_Decrease()
 {

  yield return new WaitForSeconds(Fire_rate);

       if(health_live_bar.transform.localScale.z>0)
       {
        health_live_bar.transform.localScale=new Vector3(health_live_bar.transform.localScale.x,health_live_bar.transform.localScale.y,
        health_live_bar.transform.localScale.z-Max_health);


        }

 }

 IEnumerator  Armour_health_Decrease()
 {
   yield return new WaitForSeconds(Fire_rate);
       if(health_live_bar.transform.localScale.z>0)
       {
        health_live_bar.transform.localScale=new Vector3(health_live_bar.transform.localScale.x,health_live_bar.transform.localScale.y,
        health_live_bar.transform.localScale.z-Max_health);


        }

 }





 void OnTriggerEnter(Collider other)
{
    if(other.gameObject.tag == "Player")
    {
        
         GameObject.Find("Collision").GetComponent<AudioSource>().Play();

           


        if(basic_health)
 {

      StartCoroutine(basic_health_Decrease());

 }
 else if(Simple_health)
 {

 StartCoroutine(Simple_health_Decrease());
 }
 else if(Armour_health)
 {

 StartCoroutine(Armour_health_Decrease());
 }




          
      
      


    }
}


     }
