/*
 * Sets up a level scene from PlayerPrefs: "CurrentLevel" picks the spawn point, description text,
 * level object and enemy target, and "Currentweapon" picks the starting weapon slot, owned weapon
 * and change button. The level object stays hidden until leveldiscription_fn dismisses the
 * description panel. enemydie counts kills through enmiescounter, which enables the level's end
 * object once the count reaches that level's target. Pause, resume, fail and completion keep
 * Time.timeScale and timer.ispous in step, and level_cmplt advances "OpenLevels".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Gamemanagers : MonoBehaviour
{
    public GameObject Gamefail_pnl;
    public GameObject pouse_pnl;
    public GameObject missioncmplt_p;
    public Text[] leveldiscription;
    public GameObject leveldiscription_pnl;
    carselection slection;
    public GameObject[] levels;
    public GameObject[] gunchangebtns;
    public GameObject[] slectedwepon;
    bool isComlete;
    public GameObject player;
    public GameObject patner;
    public Transform[] PlayerPos;
    PlayerWeapons playerweapons;
    public Text totalenemies;
   /// <summary>
   /// Kill target per level, indexed by "CurrentLevel".
   /// </summary>
   public int []enemies= {2,3,3,5,7,5,4,7,8,10 };
    public int count;
    public GameObject[] end;
    public GameObject moveToExit;

    private void Awake()
    {
        Debug.Log("weapon no :"+ PlayerPrefs.GetInt("Currentweapon"));
        // Player and partner are both placed on the same spawn transform for the current level.
        player.transform.position = PlayerPos[PlayerPrefs.GetInt("CurrentLevel")].transform.position;
        player.transform.rotation = PlayerPos[PlayerPrefs.GetInt("CurrentLevel")].transform.rotation;
        patner.transform.position = PlayerPos[PlayerPrefs.GetInt("CurrentLevel")].transform.position;
        patner.transform.rotation = PlayerPos[PlayerPrefs.GetInt("CurrentLevel")].transform.rotation;
        playerweapons = FindObjectOfType<PlayerWeapons>();
        leveldiscription[PlayerPrefs.GetInt("CurrentLevel")].gameObject.SetActive(true);
        slection = FindObjectOfType<carselection>();
        // Kept disabled until the description panel is dismissed in leveldiscription_fn.
        levels[PlayerPrefs.GetInt("CurrentLevel")].SetActive(false);
        // Maps the saved index to a firstWeapon slot: 0 to 3, 1 to 4, 2 to 5, 3 to 6; index 4 only
        // grants the weapon and leaves firstWeapon as it was.
        if (PlayerPrefs.GetInt("Currentweapon") == 0)
        {
            Debug.Log("first weapon is 4");
            playerweapons.firstWeapon = 3;
    
            slectedwepon[PlayerPrefs.GetInt("Currentweapon")].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        else if (PlayerPrefs.GetInt("Currentweapon") == 1)
        {
            Debug.Log("first weapon is 3");
            playerweapons.firstWeapon = 4;
    
            slectedwepon[PlayerPrefs.GetInt("Currentweapon")].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        else if (PlayerPrefs.GetInt("Currentweapon") == 2)
        {
            Debug.Log("first weapon is 6");
            playerweapons.firstWeapon = 5;
    
            slectedwepon[PlayerPrefs.GetInt("Currentweapon")].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        else if (PlayerPrefs.GetInt("Currentweapon") == 3)
        {
            Debug.Log("first weapon is 7");
            playerweapons.firstWeapon = 6;
            
            slectedwepon[PlayerPrefs.GetInt("Currentweapon")].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        else if (PlayerPrefs.GetInt("Currentweapon") == 4)
        {

            Debug.Log("Grenade");
            slectedwepon[PlayerPrefs.GetInt("Currentweapon")].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        // gunchangebtns must have an entry for every possible saved index.
        gunchangebtns[PlayerPrefs.GetInt("Currentweapon")].SetActive(true);
    }
    private void Start()
    {
        // Resetting before the first draw makes the label start at zero kills.
        count = 0;
        enmiescounter();
    }
    public void pouse_fn()
    {
        // Shows an interstitial ad, then freezes time and flags the timer as paused.
        EasyMobile.Advertising.ShowInterstitialAd(EasyMobile.AdPlacement.Default);
        Time.timeScale = 0f;
        timer.ispous = true;
        pouse_pnl.gameObject.SetActive(true);
    }
    public void Resume_fn()
    {
        Time.timeScale = 1;
        timer.ispous = false;
        pouse_pnl.gameObject.SetActive(false);
    }
    public void Restart_fn()
    {
        timer.ispous = true;
        // Time.timeScale is global and survives scene loads, so it is reset before reloading.
        Time.timeScale = 1;
        SceneManager.LoadScene("GP");
    }
    public void Levelfail_fn()
    {
        timer.ispous = true;
        // Levelfail waits on WaitForSeconds, which uses scaled time, so this needs timeScale above
        // zero to finish.
        StartCoroutine("Levelfail");
        
    }
    public void Home_fn()
    {
        SceneManager.LoadScene("MM");
    }
    IEnumerator Levelfail()
    {
        // Hides the fail panel after 2 seconds, then after 1 more second shows an ad and the panel
        // again.
        yield return new WaitForSeconds(2f);
        Gamefail_pnl.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        EasyMobile.Advertising.ShowInterstitialAd(EasyMobile.AdPlacement.Default);
        Gamefail_pnl.gameObject.SetActive(true);
    }
    public void level_cmplt()
    {
        // The flag limits the unlock to one time per scene; "OpenLevels" grows only when playing
        // the highest open level, e.g. CurrentLevel 2 with OpenLevels 2 becomes 3, while replaying
        // level 1 changes nothing.
        if (isComlete == false)
        {
            isComlete = true;
            if (PlayerPrefs.GetInt("CurrentLevel") == PlayerPrefs.GetInt("OpenLevels"))
            {
                PlayerPrefs.SetInt("OpenLevels", PlayerPrefs.GetInt("OpenLevels") + 1);
                EasyMobile.Advertising.ShowInterstitialAd(EasyMobile.AdPlacement.Default);
            }
        }

        // Time is frozen on every call, even when the unlock was skipped.
        Time.timeScale = 0f;
        timer.ispous = true;
        timer.instence.Amount();
        missioncmplt_p.gameObject.SetActive(true);
    }
    public void next()
    {
        Time.timeScale = 1;
        // Incrementing before the reload lets Awake in the new scene read the next level, e.g. 3
        // becomes 4.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
        SceneManager.LoadScene("GP");
        // Past level 7 it opens an external page and returns to the "MM" scene.
        if (PlayerPrefs.GetInt("CurrentLevel") > 7)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com");
            SceneManager.LoadScene("MM");
        }

    }
    public void leveldiscription_fn()
    {
        // Resumes time and reveals the level that Awake hid.
        Time.timeScale = 1;
        timer.ispous = false;
        leveldiscription_pnl.gameObject.SetActive(false);
        levels[PlayerPrefs.GetInt("CurrentLevel")].SetActive(true);
    }
    public void enemydie()
    {
        count = count + 1;
        enmiescounter();
    }

    public void enmiescounter()
    {
        // For example level 2 after one kill shows "ENEMIES :1/3".
        totalenemies.text = "ENEMIES :" + count.ToString()+"/"+enemies[PlayerPrefs.GetInt("CurrentLevel")];
        // Equality fires exactly once at the target; kills past it do not enable anything again.
        if (count ==enemies[PlayerPrefs.GetInt("CurrentLevel")])
        {
            // Only levels 0 and 1 also show the move-to-exit object.
            if(PlayerPrefs.GetInt("CurrentLevel")==0|| PlayerPrefs.GetInt("CurrentLevel") == 1)
            {
                moveToExit.SetActive(true);
            }
            end[PlayerPrefs.GetInt("CurrentLevel")].gameObject.SetActive(true);
        }
    }
}
