/*
 * Points this object at a per-level target: Start turns the saved Selected_level into an index
 * once, and Update turns the transform to face that entry of target every frame.
 */
using UnityEngine;

public class Arrowm : MonoBehaviour
{

    public Transform[] target;
    int counter;  

     

    void Start()
    {
        // Levels 1 to 9 map to indexes 0 to 8, so level 4 faces target[3]; any other stored value
        // leaves counter at its default of 0.
        if(PlayerPrefs.GetInt("Selected_level")==1)
        {
        counter=0;
        }
        else if (PlayerPrefs.GetInt("Selected_level")==2)
        {
          counter=1;  
        }
        else if (PlayerPrefs.GetInt("Selected_level")==3)
        {
          counter=2;  
        }
        else if (PlayerPrefs.GetInt("Selected_level")==4)
        {
          counter=3;  
        }
        else if (PlayerPrefs.GetInt("Selected_level")==5)
        {
          counter=4;  
        }
        else if (PlayerPrefs.GetInt("Selected_level")==6)
        {
          counter=5;  
        }
        else if (PlayerPrefs.GetInt("Selected_level")==7)
        {
          counter=6;  
        }
        else if (PlayerPrefs.GetInt("Selected_level")==8)
        {
          counter=7;  
        }
        else if (PlayerPrefs.GetInt("Selected_level")==9)
        {
          counter=8;  
        }
    }

    
    void Update()

    { 
     transform.LookAt(target[counter]);
    }


}
