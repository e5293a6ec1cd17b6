/*
 * Registers itself as the static instance, starts the Prime31 Facebook and Twitter plugins and
 * subscribes handlers to their events. It survives scene loads and switches to scene 1 after 4
 * seconds. A successful Facebook share adds 50 coins, and a successful Twitter login posts a
 * status and adds 25 coins.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Social : MonoBehaviour
{
    public string twitter_id1, twitter_id2;
    public string game_url, image_url, fb_title, fb_description;
    public static Social instance;

    void Start()
    {
        instance = this;
        FacebookAndroid.init(true);
        FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
        FacebookManager.loginFailedEvent += loginFailedEvent;
        FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
        FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;

        TwitterAndroid.init(twitter_id1, twitter_id2, "twitterplugin");

        TwitterManager.loginSucceededEvent += loginSucceeded;
        TwitterManager.loginFailedEvent += loginFailed;

        // Keeping this object across scene loads keeps the instance and event handlers alive after
        // nextscene replaces the scene, so Menu can still call Social.instance.
        DontDestroyOnLoad(gameObject);
        Invoke("nextscene", 4);
    }
    void nextscene()
    {
        SceneManager.LoadScene(1);
    }
    //Facebook Methods
    public void shareOnfacebook()
    {

        // The same fields fill the share dialog here and in sessionOpenedEvent.
        var mediaData = new Dictionary<string, object>() {
                    { "contentURL", game_url },
                    { "title", fb_title },
                    { "imageURL", image_url },
                    { "description", fb_description },
                };

        FacebookAndroid.showFacebookShareDialog(mediaData);
    }
    // Session opened
    void sessionOpenedEvent()
    {
        var mediaData = new Dictionary<string, object>() {
                    { "contentURL", game_url },
                    { "title", fb_title },
                    { "imageURL", image_url },
                    { "description", fb_description },
                };
        // A newly opened session also shows the share dialog.
        FacebookAndroid.showFacebookShareDialog(mediaData);
    }

    // error login failed
    void loginFailedEvent(P31Error error)
    {
        Debug.Log("Facebook login failed: " + error);
    }

    //Share Dialog Sucess
    void shareDialogSucceededEvent(string postId)
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 50);
    }

    //Share Dialog Failed
    void shareDialogFailedEvent(P31Error error)
    {
        Debug.Log("shareDialogFailedEvent: " + error);
    }

    //-------------TW------------
    public void shareOntwitter()
    {
        // Posting happens only after the loginSucceeded callback fires.
        TwitterAndroid.showLoginDialog(false);
    }
    void loginSucceeded(string username)
    {
        postontwitter();
    }
    void postontwitter()
    {
        // Coins are added before the status update is sent, without waiting for its result.
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 25);
        TwitterAndroid.postStatusUpdate(fb_title + System.Environment.NewLine + game_url);
    }
    void loginFailed(string error)
    {
        Debug.Log("Twitter login failed: " + error);
    }
}
