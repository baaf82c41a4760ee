using UnityEngine;

public class Gameplay_Script_Handler : MonoBehaviour
{

public GameObject Level_complete_panel;


    // Called by Detection_Script when the level's enemy is destroyed.
    public void level_complete_dailoug()
    {
     Level_complete_panel.SetActive(true);
    }
}
