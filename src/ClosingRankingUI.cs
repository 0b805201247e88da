using UnityEngine;

/// <summary>
/// Shows the race result's ranking with the cars in race order.
/// </summary>
public class ClosingRankingUI : MonoBehaviour
{
    public RankingUI _rankingUI;

    public void Show()
    {
        _rankingUI.gameObject.SetActive(true);
        _rankingUI.Ranking(TrackManager.GetInstance()._carList);
    }
}
