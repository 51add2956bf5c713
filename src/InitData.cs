/*
 * When isInit is ticked, Start wipes every saved PlayerPrefs key.
 */
using UnityEngine;

public class InitData : MonoBehaviour
{
    public bool isInit;  

    private void Start()
    {  
        if (isInit)
        { 
            PlayerPrefs.DeleteAll(); 
        }
    }
}
