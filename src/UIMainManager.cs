/*
 * Draws the coin and diamond balances from PlayerInfo and shows short-lived UI overlays. ShowCoin
 * and ShowDiamond get the old balance and either redraw at once or start a coroutine that counts
 * up to the new value. The center message hides itself in Update once its time runs out. The
 * inventory tutorial starts at most once per save, because its flag lives in PlayerData.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main UI over every screen: the coin and diamond balances, the center message, the scroll
/// blocker and the inventory tutorial.
/// </summary>
public class UIMainManager : MonoBehaviour
{
    public static UIMainManager Instance;

    [HideInInspector]
    public bool touchBlockBool;

    [SerializeField] private Text coinText;
    [SerializeField] private Text diamondText;
    [SerializeField] private GameObject centerMessageObj;
    [SerializeField] private Text centerMessageText;
    [SerializeField] private GameObject onlyScrollBlockObj;
    [SerializeField] private GameObject tutorialGoInvenObj;

    private float centerMessageTime = 2f;
    private float centerMessageHideTime;

    void Awake()
    {
        Instance = this;
        centerMessageObj.SetActive(false);
        onlyScrollBlockObj.SetActive(false);
        tutorialGoInvenObj.SetActive(false);
    }

    /// <summary>
    /// Start runs after every Awake in the scene, so PlayerInfo.Instance and its loaded data exist
    /// by now.
    /// </summary>
    void Start()
    {
        coinText.text = PlayerInfo.Instance.myData.coin.ToString("N0");
        diamondText.text = PlayerInfo.Instance.myData.crystal.ToString("N0");
    }

    void Update()
    {
        if (centerMessageObj.activeSelf && Time.time >= centerMessageHideTime)
        {
            centerMessageObj.SetActive(false);
        }
    }

    public void CenterMessage(string text)
    {
        centerMessageText.text = text;
        centerMessageObj.SetActive(true);
        // A new message restarts the two-second timer, so calling again while one shows extends
        // it.
        centerMessageHideTime = Time.time + centerMessageTime;
    }

    public void OnlyScrollBlockOn()
    {
        onlyScrollBlockObj.SetActive(true);
    }

    public void OnlyScrollBlockOff()
    {
        onlyScrollBlockObj.SetActive(false);
    }

    /// <summary>
    /// Starts the inventory tutorial the first time only.
    /// </summary>
    public void TutorialGoInvenStart()
    {
        if (!PlayerInfo.Instance.myData.isShowSecondTutorialsGoInventory)
        {
            return;
        }
        // The flag is cleared and saved before showing, so the tutorial does not return on later
        // calls or sessions.
        PlayerInfo.Instance.myData.isShowSecondTutorialsGoInventory = false;
        PlayerInfo.Instance.SaveData();
        tutorialGoInvenObj.SetActive(true);
    }

    public void ShowCoin(int from, bool isDirection, float delay, float duration)
    {
        // The balance is passed as a delegate read on every tick, so a running count aims at the
        // balance as it is then.
        ShowMoney(coinText, from, () => PlayerInfo.Instance.myData.coin, isDirection, delay, duration);
    }

    public void ShowDiamond(int from, bool isDirection, float delay, float duration)
    {
        ShowMoney(diamondText, from, () => PlayerInfo.Instance.myData.crystal, isDirection, delay, duration);
    }

    /// <summary>
    /// At once, or with the direction flag: after the delay, counting to the balance over the duration.
    /// </summary>
    void ShowMoney(Text text, int from, Func<int> balance, bool isDirection, float delay, float duration)
    {
        if (isDirection)
        {
            StartCoroutine(CountMoney(text, from, balance, delay, duration));
        }
        else
        {
            text.text = balance().ToString("N0");
        }
    }

    IEnumerator CountMoney(Text text, int from, Func<int> balance, float delay, float duration)
    {
        if (delay > 0f)
            yield return new WaitForSeconds(delay);

        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            // Linear interpolation from the old balance; e.g. from 100 to 150 over 1 second, at
            // time 0.5 it shows 125. A zero duration skips the loop.
            text.text = ((int)(from + (balance() - from) * time / duration)).ToString("N0");
            yield return null;
        }
        // The loop stops before time reaches duration, so this sets the exact final balance.
        text.text = balance().ToString("N0");
    }
}
