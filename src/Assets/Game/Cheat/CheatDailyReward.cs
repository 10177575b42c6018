using UnityEngine;

public class CheatDailyReward : MonoBehaviour
{
    public void DoDailyReward() {

    }
}
