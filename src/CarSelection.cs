/*
 * Runs a selection screen where this object glides toward one of several display objects and the
 * player unlocks items with saved coins. PlayerPrefs holds all state: the key equal to an item's
 * index as a string marks it unlocked with 1, "TotalCash" holds the coin balance, and
 * "Currentweapon" holds the chosen index that Gamemanagers reads when a level starts. Next and
 * Pervious step the index with wraparound and swap the lock, buy and play widgets, while BuyMethod
 * spends coins to unlock the current index. Update redraws balance and price every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class carselection : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake is stored here; later ones leave it unchanged.
    /// </summary>
    public static carselection instence;
    public GameObject[] vehicles;
    public GameObject Lock;             
    public GameObject buybtn;
    public GameObject playbtn;
    /// <summary>
    /// Indexed by activeObjectIdx, so it needs at least as many entries as vehicles or Update
    /// throws an IndexOutOfRangeException.
    /// </summary>
    public int[] Prices;
    public Text CoinTxt;
    public Text PriceText;
    public GameObject enoughcash_pnl;

    GameObject[] objects;
    GameObject activeObject;

    public int activeObjectIdx = 0;

    public Camera mainCamera;
    public Vector3 cameraOffset;
    public int n;
    public Button next;
    public Button previous;
    public float smoothSpeed = 0.125f;
    public Vector3 cameraAdjustment;



    int totalCash;
    bool selectScreen=true;

    private void Awake()
    {
        if (instence == null)
        {
            instence = this;
        }
        // Restores the last saved choice; a stored index at or beyond vehicles.Length would break
        // the lookup in Update.
        activeObjectIdx = PlayerPrefs.GetInt("Currentweapon");
        objects = new GameObject[vehicles.Length];
        for (int i = 0; i < vehicles.Length; i++)
        {
            objects[i] = vehicles[i].gameObject;
        }
        // Marks index 0 as unlocked on every load, so the first item is always owned.
        PlayerPrefs.SetInt("0", 1);

        // Starts in the unlocked layout, which matches the restored index because "Currentweapon"
        // is only written in unlocked branches.
        Lock.SetActive(false);
        buybtn.SetActive(false);
        playbtn.SetActive(true);
    }
    void Start()
    {
        Time.timeScale = 1.0f;
        enoughcash_pnl.gameObject.SetActive(false);
      
    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
         
            SceneManager.LoadScene("MM");

        }
        if (selectScreen == true)
        {
            Vector3 desiredPosition = objects[activeObjectIdx].transform.position + cameraOffset;
           
            // Moves 12.5% of the remaining distance per frame with the default smoothSpeed, e.g. 8
            // units away gives a 1 unit step, leaving 7; this moves this component's transform,
            // not mainCamera.
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
            transform.position = smoothedPosition;
        }
        

        CoinTxt.text = PlayerPrefs.GetInt("TotalCash").ToString() + "";
        PriceText.text = Prices[activeObjectIdx] + " ";

    }
    public void Next()
    {
        CoinTxt.gameObject.SetActive(true);
        enoughcash_pnl.gameObject.SetActive(false);
        activeObjectIdx++;

        // Wraps forward, e.g. with 4 objects index 3 becomes 4 and then 0.
        if (activeObjectIdx >= objects.Length)
        {
            activeObjectIdx = 0;
        }

        // GetInt yields 0 for a missing key, so items never bought show as locked.
        if (PlayerPrefs.GetInt(activeObjectIdx.ToString()) == 0)
        {
            Lock.SetActive(true);
            buybtn.SetActive(true);
            playbtn.SetActive(false);

        }
        else
        {
            // Only owned items become the saved choice, so the level scene starts with an unlocked
            // item.
            PlayerPrefs.SetInt("Currentweapon", activeObjectIdx);
            Lock.SetActive(false);
            buybtn.SetActive(false);
            playbtn.SetActive(true);
        }

    }


    public void Pervious()
    {
        enoughcash_pnl.gameObject.SetActive(false);
        activeObjectIdx--;
        // Wraps backward from index 0 to the last object.
        if (activeObjectIdx < 0)
        {
            activeObjectIdx = objects.Length - 1;
        }
        if (PlayerPrefs.GetInt("TotalCash") == Prices[activeObjectIdx])
        {
           
            PlayerPrefs.SetInt(activeObjectIdx.ToString(), 1);
            Lock.SetActive(false);
            buybtn.SetActive(false);
            playbtn.SetActive(true);
            PlayerPrefs.SetInt("Currentweapon", activeObjectIdx);
        }

        if (PlayerPrefs.GetInt(activeObjectIdx.ToString()) == 0)
        {
            Lock.SetActive(true);
            buybtn.SetActive(true);
            playbtn.SetActive(false);

        }
        else
        {
            PlayerPrefs.SetInt("Currentweapon", activeObjectIdx);
            Lock.SetActive(false);
            buybtn.SetActive(false);
            playbtn.SetActive(true);
        }
    }
    /// <summary>
    /// With too few coins it shows the warning panel and hides play; otherwise it subtracts the
    /// price, e.g. 500 coins and price 300 leaves 200, and marks the index unlocked without writing
    /// "Currentweapon".
    /// </summary>
    public void BuyMethod()
    {
     
        if (PlayerPrefs.GetInt("TotalCash") < Prices[activeObjectIdx])
        {
            CoinTxt.gameObject.SetActive(true);
            enoughcash_pnl.gameObject.SetActive(true);
            playbtn.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("TotalCash") >= Prices[activeObjectIdx])
        {
        
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - Prices[activeObjectIdx]);
            PlayerPrefs.SetInt(activeObjectIdx.ToString(), 1);
            Lock.SetActive(false);
            buybtn.SetActive(false);
            playbtn.SetActive(true);

        }
        else
        {
            CoinTxt.gameObject.SetActive(true);
            enoughcash_pnl.gameObject.SetActive(true);
        }
    }
    void ShowCashText()
    {
        CoinTxt.gameObject.SetActive(true);
        enoughcash_pnl.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlocks and selects the current index when the balance covers the price, without deducting
    /// coins.
    /// </summary>
    public void played()
    {
        if (PlayerPrefs.GetInt("TotalCash") < Prices[activeObjectIdx])
        {
            CoinTxt.gameObject.SetActive(true);
            enoughcash_pnl.gameObject.SetActive(true);
         
        }
        else if (PlayerPrefs.GetInt("TotalCash") >= Prices[activeObjectIdx])
        {
            PlayerPrefs.SetInt(activeObjectIdx.ToString(), 1);
            Lock.SetActive(false);
            buybtn.SetActive(false);
            playbtn.SetActive(true);
            PlayerPrefs.SetInt("Currentweapon", activeObjectIdx);
        }
        else
        {
            CoinTxt.gameObject.SetActive(true);
            enoughcash_pnl.gameObject.SetActive(true);
          
        }

    }
    public void ok()
    {
        enoughcash_pnl.gameObject.SetActive(false);
    }
    public void back()
    {
        SceneManager.LoadScene("MM");
    }
}
