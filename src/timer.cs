using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Match clock. It stands while ispous is true, as it does from the start until Gamemanagers dismisses the
/// level description. Amount pays the level's reward into PlayerPrefs "TotalCash", the coins that
/// carselection shows and spends.
/// </summary>
public class timer : MonoBehaviour
{
    public static timer instence;
    public static bool ispous;
    public Text timeTxt;
    public int reward;

    float seconds;

    private void Awake()
    {
        instence = this;
        ispous = true;
    }

    void Update()
    {
        if (ispous == false)
        {
            seconds += Time.deltaTime;
        }
        timeTxt.text = seconds.ToString("0.00");
    }

    public void Amount()
    {
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + reward);
    }
}
