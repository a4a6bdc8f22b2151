/*
 * Quits the application when ExitGame runs. In the Unity editor, Application.Quit has no effect.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{
    public void ExitGame(){
        Application.Quit();
    }
}
