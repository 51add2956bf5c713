using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for a free ad button while its reward video cools down: counts down, and at "00:00"
/// gives the button back.
/// </summary>
public class RewardCoolTime : MonoBehaviour
{
    [SerializeField] private ERewardVideo rewardType;
    [SerializeField] private Text coolTimeText;
    [SerializeField] private GameObject adButtonObj;
    [SerializeField] private UI_Store store;

    void Update()
    {
        string left = PlayerInfo.Instance.GetRewardVideoLeftCoolTime(rewardType);
        coolTimeText.text = left;
        if (left != "00:00")
        {
            return;
        }

        adButtonObj.SetActive(true);
        gameObject.SetActive(false);
        switch (rewardType)
        {
            case ERewardVideo.FREE_DIAMOND:
                store.DiaAdButtonOn();
                break;
            case ERewardVideo.FREE_GOLDBOX:
                store.GoldBoxAdButtonOn();
                break;
            case ERewardVideo.FREE_EXPENSIVEGOLDBOX:
                store.ExpenGoldBoxAdButtonOn();
                break;
        }
    }
}
