/*
 * Rebuilds a UITextList of race standings. Each call clears the list and adds one
 * "rank.driverName" line per car in list order, so the car at index 0 becomes "1.". Every entry
 * must be a Transform with a Car component.
 */
using UnityEngine;
using System.Collections;

public class RankingUI : MonoBehaviour
{
    UITextList _textList;

    void Start()
    {
        _textList = GetComponent<UITextList>();
    }

    public void Ranking(ArrayList carList_)
    {
        _textList.Clear();
        for (int i = 0; i < carList_.Count; i++)
        {
            Transform car = carList_[i] as Transform;
            string rankStr = (i+1).ToString();
            string driverStr = car.GetComponent<Car>()._driverName;
            _textList.Add(rankStr + "."  + driverStr);
        }
    }
}
