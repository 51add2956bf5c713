/*
 * Shows a saved progress count for one shop entry; the count is stored in PlayerPrefs under the
 * key des and displayed as "count / maxPrice".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItems : MonoBehaviour
{
    public string des = null;
    public int maxPrice = 0;

    private Text progressText = null;  

    public int curPrice
    {
        get { return PlayerPrefs.GetInt(des,0); }
        set { PlayerPrefs.SetInt(des, value); UpdateValues(); }
    }

    public bool isReward
    {
        // True once the saved count reaches maxPrice: with maxPrice 5, a count of 5 gives true and
        // 4 gives false.
        get { return PlayerPrefs.GetInt(des, 0) >= maxPrice ? true : false; }
    }

    public string ui_progress
    {
        get { return curPrice + " / " + maxPrice; }
    }

    private void Start()
    {

        progressText = transform.Find("free ads Btn/Text").GetComponent<Text>();  
        UpdateValues(); 
    } 

    public void UpdateValues()
    {
        progressText.text = ui_progress;
    }
}
