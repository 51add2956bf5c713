/*
 * Shows a coin gain as "+" and the grouped amount. Awake falls back to a child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinText : MonoBehaviour
{
    [SerializeField]
    Text myText = null;


	void Awake()
	{
        if (myText == null)
        {
            myText = GetComponentInChildren<Text>();
        }
	}

    /// <summary>
    /// ToString("N0") adds group separators, so 12500 shows as "+12,500" under a comma-grouping
    /// culture.
    /// </summary>
    public void SetCoin(int coin)
    {
        myText.text = "+" + coin.ToString("N0");
    }

}
