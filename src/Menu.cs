/*
 * Drives the main menu. Panels are shown through a stack, so Back returns to the previous one.
 * Every setting, score, coin balance and upgrade level is read from and written to PlayerPrefs.
 * Button handlers call changescreen to move forward and backpressed to go back. The check methods
 * redraw the sound, control, reload and bullet widgets from the stored values and copy the choices
 * into the static GameValues. Choosing a mode or wave fills GameValues with the round's
 * parameters, and loadscene then loads the gameplay scene asynchronously behind a progress bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class Menu : MonoBehaviour
{
    public GameObject menupanel, settingpanel, storepanel, exitpanel, maininfopanel, guninfopanel, modepanel, wavepanel, gunpanel,lesscoinpanel,loadingpanel,pointspanel,taptick,dragtick,rightbutton,leftbutton,firsthalf,
    secondhalf,reloadbutton,bulletbutton,soundonbutton,soundoffbutton;
    public Image reloadimage, bulletimage, loadingimage;
    public Text classicscore, infinityscore, coin,reloadtext,bullettext;
    public string rateusUrl, moreUrl;
    /// <summary>
    /// Panels in the order they were opened. The top entry is the one on screen, and the bottom
    /// entry is the main menu pushed in Start.
    /// </summary>
    Stack<GameObject> screenholder;
    AudioSource source;
    AsyncOperation loadingresult;

    // Start is called before the first frame update
    void Start()
    {
        // The AudioSource must be fetched before soundsetting starts or stops it, and the stack
        // must exist before changescreen pushes onto it.
        source = GetComponent<AudioSource>();
        soundsetting();
        screenholder = new Stack<GameObject>();
        checktick();
        checkbullets();
        checkreload();
        updatescore();
        // Hiding and then showing the same panel leaves the menu visible and pushes it as the base
        // entry of the stack.
        changescreen(menupanel, menupanel);
        AdsManager.instance.showBanner();
    }
    void Update()
    {
        // Back is ignored while the loading panel is up, so the pending scene load cannot be
        // navigated away from.
        if(Input.GetKeyDown(KeyCode.Escape) && !loadingpanel.activeSelf)
        {
            backpressed();
        }
        
        if(Input.GetKeyDown(KeyCode.Space))
        {
            Application.CaptureScreenshot("D:\\ScreenShot\\" + DateTime.Now.Ticks + ".png");
        }
    }
    public void guninfopressed()
    {
        guninfopanel.SetActive(false);
        backpressed();
    }
    public void playpressed()
    {
        changescreen(menupanel, modepanel);
        updatescore();
    }
    public void rateuspressed()
    {
        Application.OpenURL(rateusUrl);
    }
    public void morepressed()
    {
        Application.OpenURL(moreUrl);
    }
    public void exitpressed()
    {
        changescreen(menupanel, exitpanel);
    }
    public void soundpressed()
    {
        // Any stored value other than 1 counts as off here, so a press from that state turns sound
        // on and stores 1.
        if(PlayerPrefs.GetInt("Sound") == 1)
        {
            source.Stop();
            soundoffbutton.SetActive(true);
            soundonbutton.SetActive(false);
            PlayerPrefs.SetInt("Sound", 0);
        }
        else
        {
            source.Play();
            soundoffbutton.SetActive(false);
            soundonbutton.SetActive(true);
            PlayerPrefs.SetInt("Sound", 1);
        }
    }
    public void settingpressed()
    {
        changescreen(menupanel, settingpanel);
    }
    public void leaderboardpressed()
    {
        Leaderboard.instance.openLeaderboard();
    }
    public void maininfopressed()
    {
        changescreen(menupanel, guninfopanel);
    }
    public void storepressed()
    {
        changescreen(menupanel, storepanel);
    }

    public void twitterpressed()
    {
        Social.instance.shareOntwitter();
    }

    public void facebookpressed()
    {
        Social.instance.shareOnfacebook();
    }

    public void backpressed()
    {
        // With two or more entries the top panel is hidden and popped, and the one below is shown
        // again; for example [menu, mode, gun] becomes [menu, mode] with the mode panel visible.
        // With only the menu left, Back pushes the exit panel instead. With an empty stack no
        // panel changes.
        if (screenholder.Count > 1)
        {
            screenholder.Peek().SetActive(false);
            screenholder.Pop();
            screenholder.Peek().SetActive(true);
        }
        else if(screenholder.Count > 0)
        {
            changescreen(menupanel, exitpanel);
        }
        // The points bar is hidden only while the main menu or gun info panel is visible;
        // changescreen repeats the same check after every forward step.
        if(menupanel.activeSelf||guninfopanel.activeSelf)
        {
            pointspanel.SetActive(false);
        }
        else
        {
            pointspanel.SetActive(true);
        }
    }
    /// <summary>
    /// Hides oldscreen, shows newscreen and pushes newscreen without popping anything, so each
    /// forward step adds one entry for backpressed to undo. oldscreen is not checked against the
    /// stack top.
    /// </summary>
    void changescreen(GameObject oldscreen, GameObject newscreen)
    {
        oldscreen.SetActive(false);
        newscreen.SetActive(true);
        screenholder.Push(newscreen);
        if (menupanel.activeSelf || guninfopanel.activeSelf )
        {
            pointspanel.SetActive(false);
        }
        else
        {
            pointspanel.SetActive(true);
        }
    }
    void updatescore()
    {
        // A key that was never written reads as 0, so a fresh install shows zeros.
        classicscore.text = PlayerPrefs.GetInt("TotalScore").ToString();
        infinityscore.text = PlayerPrefs.GetInt("InfinityScore").ToString();
        coin.text = PlayerPrefs.GetInt("TotalCoins").ToString();
    }

    void soundsetting()
    {
        // A missing Sound key defaults to on the first time the menu opens.
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            source.Play();
            soundoffbutton.SetActive(false);
            soundonbutton.SetActive(true);
        }
        else
        {
            source.Stop();
            soundoffbutton.SetActive(true);
            soundonbutton.SetActive(false);
        }
    }
    public void yespressed()
    {
        Application.Quit();
    }

    public void nopressed()
    {
        backpressed();
    }

    public void tickpressed()
    {
        // Flips GunControl between 0 (tap) and 1 (drag); a missing key reads as 0, so the first
        // press selects drag.
        if (PlayerPrefs.GetInt("GunControl") == 0)
        {
            PlayerPrefs.SetInt("GunControl",1);
        }
        else
        {
            PlayerPrefs.SetInt("GunControl", 0);
        }
        checktick();
    }
    void checktick()
    {
        if (PlayerPrefs.GetInt("GunControl") == 0)
        {
            taptick.SetActive(true);
            dragtick.SetActive(false);
            // Player.Start reads GameValues.isdrag to choose between crosshair aiming and tapping.
            GameValues.isdrag = false;
        }
        else
        {
            taptick.SetActive(false);
            dragtick.SetActive(true);
            GameValues.isdrag = true;
        }
    }

    public void buypressed(int id)
    {
        InappPurchase.instance.purchaseProduct(id);
    }

    public void modepressed(int mode)
    {
        // Mode 1 opens the wave list. Any other value zeroes wave, duck count, spawn limit, score
        // multiplier and time, then goes straight to gun selection.
        if(mode == 1)
        {
            changescreen(modepanel, wavepanel);
        }
        else
        {
            GameValues.wavenum = 0;
            GameValues.totalducks = 0;
            GameValues.spawnlimit = 0;
            GameValues.scoremultiple = 0;
            GameValues.coinmultiple = 2;
            // levelno 2 makes loadscene load build index 3.
            GameValues.levelno = 2;
            GameValues.time = 0;
            GameValues.speed = 4;
            changescreen(modepanel, gunpanel);
        }
    }
    public void wavepressed(int waveindex)
    {
        // Values grow with the chosen index. Index 0 gives wave 1, 2 ducks, time 5*2+2 = 12 and
        // speed 5.025; index 9 gives wave 10, 20 ducks, time 102 and speed 5.25. levelno 1 makes
        // loadscene load build index 2.
        GameValues.wavenum = waveindex + 1;
        GameValues.totalducks = 2 * GameValues.wavenum;
        GameValues.spawnlimit = 3;
        GameValues.scoremultiple = 5;
        GameValues.coinmultiple = 2;
        GameValues.levelno = 1;
        GameValues.time = 5 * GameValues.totalducks + 2;
        GameValues.speed = 5 + 0.025f * GameValues.wavenum;
        changescreen(wavepanel,gunpanel);
    }


    public void rightpressed()
    {
        secondhalf.SetActive(true);
        firsthalf.SetActive(false);
        leftbutton.SetActive(true);
        rightbutton.SetActive(false);
    }

    public void leftpressed()
    {
        secondhalf.SetActive(false);
        firsthalf.SetActive(true);
        leftbutton.SetActive(false);
        rightbutton.SetActive(true);
    }
    /// <summary>
    /// Reload upgrades step through levels 0 to 3 at 150, 300 and 450 coins, and only the branch
    /// matching the current level can buy. For example, 400 coins at level 1 leaves 100 coins and
    /// level 2. Too few coins, or level 3 already reached, falls through to the low-coin panel.
    /// </summary>
    public void reloadupgrade()
    {
        if (PlayerPrefs.GetInt("ReloadSound") == 0 && PlayerPrefs.GetInt("TotalCoins")>=150)
        {
            PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins")-150);
            PlayerPrefs.SetInt("ReloadSound", 1);
            reloadimage.fillAmount = 0.3f;
        }
        else if (PlayerPrefs.GetInt("ReloadSound") == 1 && PlayerPrefs.GetInt("TotalCoins") >= 300)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 300);
            PlayerPrefs.SetInt("ReloadSound", 2);
            reloadimage.fillAmount = 0.6f;
        }
        else if (PlayerPrefs.GetInt("ReloadSound") == 2 && PlayerPrefs.GetInt("TotalCoins") >= 450)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 450);
            PlayerPrefs.SetInt("ReloadSound", 3);
            reloadimage.fillAmount = 1;
        }
        else
        {
            changescreen(gunpanel,lesscoinpanel);
        }
        // Redraws bar, price and button from the saved level, then refreshes the coin label.
        checkreload();
        updatescore();
    }

    void checkreload()
    {
        // The label shows the price of the next level. At level 3 both label and button are
        // hidden, and any other stored value leaves the widgets as they are.
        if (PlayerPrefs.GetInt("ReloadSound") == 0)
        {
            reloadimage.fillAmount = 0;
            reloadtext.text = "150 Coins";
        }
        else if (PlayerPrefs.GetInt("ReloadSound") == 1)
        {
            reloadimage.fillAmount = 0.3f;
            reloadtext.text = "300 Coins";
        }
        else if (PlayerPrefs.GetInt("ReloadSound") == 2)
        {
            reloadimage.fillAmount = 0.6f;
            reloadtext.text = "450 Coins";
        }
        else if(PlayerPrefs.GetInt("ReloadSound") == 3)
        {
            reloadimage.fillAmount = 1;
            reloadtext.gameObject.SetActive(false);
            reloadbutton.SetActive(false);
        }
    }
    public void bulletupgrade()
    {  
        // Bullets steps through 1, 3, 5, 7 and 9 at 250, 500, 750 and 1000 coins. It falls through
        // to the low-coin panel the same way as reloadupgrade.
        if (PlayerPrefs.GetInt("Bullets") == 1 && PlayerPrefs.GetInt("TotalCoins") >= 250)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 250);
            PlayerPrefs.SetInt("Bullets", 3);
            bulletimage.fillAmount = 0.25f;
        }
        else if (PlayerPrefs.GetInt("Bullets") == 3 && PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            PlayerPrefs.SetInt("Bullets", 5);
            bulletimage.fillAmount = 0.5f;
        }
        else if (PlayerPrefs.GetInt("Bullets") == 5 && PlayerPrefs.GetInt("TotalCoins") >= 750)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 750);
            PlayerPrefs.SetInt("Bullets", 7);
            bulletimage.fillAmount = 0.75f;
        }
        else if (PlayerPrefs.GetInt("Bullets") == 7 && PlayerPrefs.GetInt("TotalCoins") >= 1000)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 1000);
            PlayerPrefs.SetInt("Bullets", 9);
            bulletimage.fillAmount = 1;
        }
        else
        {
            changescreen(gunpanel, lesscoinpanel);
        }
        checkbullets();
        updatescore();
    }
    void checkbullets()
    {
        // A missing key defaults to 1, the first level.
        if (!PlayerPrefs.HasKey("Bullets"))
        {
            PlayerPrefs.SetInt("Bullets", 1);
        }
        if (PlayerPrefs.GetInt("Bullets")==1)
        {
            bulletimage.fillAmount = 0;
            bullettext.text = "250 Coins";
            // reloadcapacity runs opposite to the level, from 5 at level 1 down to 1 at level 9.
            // Player.Start later sets it from the stored Bullets value instead.
            GameValues.reloadcapacity = 5;
        }
        else if (PlayerPrefs.GetInt("Bullets") == 3)
        {
            bulletimage.fillAmount = 0.25f;
            bullettext.text = "500 Coins";
            GameValues.reloadcapacity = 4;
        }
        else if (PlayerPrefs.GetInt("Bullets") == 5)
        {
            bulletimage.fillAmount = 0.5f;
            bullettext.text = "750 Coins";
            GameValues.reloadcapacity = 3;
        }
        else if (PlayerPrefs.GetInt("Bullets") == 7)
        {
            bulletimage.fillAmount = 0.75f;
            bullettext.text = "1000 Coins";
            GameValues.reloadcapacity = 2;
        }
        else if (PlayerPrefs.GetInt("Bullets") == 9)
        {
            bulletimage.fillAmount = 1;
            bullettext.gameObject.SetActive(false);
            bulletbutton.SetActive(false);
            GameValues.reloadcapacity = 1;
        }
    }
    public void loadscene()
    {
        // The build index is levelno + 1: 2 for waves, 3 for the other mode. Activation is held
        // back, so the scene does not appear until the progress bar fills.
        loadingresult = SceneManager.LoadSceneAsync(GameValues.levelno + 1);
        loadingresult.allowSceneActivation = false;
        changescreen(gunpanel, loadingpanel);
        // loading first runs after 0.1 s and then every 0.3 s.
        InvokeRepeating("loading", 0.1f, 0.3f);

    }

    public void getcoinpressed()
    {
        // The store is pushed above the low-coin panel, so Back returns there.
        changescreen(lesscoinpanel, storepanel);
    }

    void loading()
    {
        // Each tick adds 0.1, so a bar starting empty fills after about ten ticks. Activation then
        // still waits for the load itself to finish.
        loadingimage.fillAmount += 0.1f;
        if(loadingimage.fillAmount >= 1)
        {
            // CancelInvoke without a name stops every pending Invoke on this component, ending the
            // repeat.
            CancelInvoke();
            loadingresult.allowSceneActivation = true;
        }
    }
}
