/*
 * Runs the main menu screen. On Start it plays staggered zoom animations over the logo and
 * buttons, reads a persisted mute flag from PlayerPrefs, applies it to the music AudioSource found
 * by the "music" tag, and shows the matching mute or unmute icon. Scene changes fire a transition
 * trigger and then load by build index after a fixed delay. Escape and the exit button share one
 * path that opens nazarPanel the first time and quits on later tries. The showNazar methods close
 * that panel and open an Android view intent from the current Unity activity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainUIControler : MonoBehaviour
{
    [Header("Game Objects For Animation")]
    public GameObject logo = null;
    public GameObject btnFal = null;
    public GameObject btnKetabkhane = null;
    public GameObject btnGHazaliat = null;
    public GameObject btnExitMain = null;
    public GameObject btnMusic = null;
    public GameObject btnManabe = null;
    // Animators
    [Header("Animators")]
    public Animator sceneManagerAnimator;

    [Header("Audios")]
    public AudioSource mainMusic;

    [Header("Images")]
    public GameObject mute;
    public GameObject unmute;

    [Header("Items")]
    public GameObject nazarPanel;
    public GameObject ManabePanel;

    /// <summary>
    /// PlayerPrefs key for the sound state: 0 means playing and 1 means muted. Both Start and
    /// getMuteStat treat a missing key as 0.
    /// </summary>
    public static string MUTE_STAT = "MUTE_STAT";
    /// <summary>
    /// Only the presence of this key is checked. The value 1 written by btnExit is never read.
    /// </summary>
    public static string NAZAR = "NAZAR";

    private void Start()
    {
        // The coroutine's first step waits 0.5s, so the mute setup below finishes before any
        // animation plays.
        StartCoroutine(startAppAnimations());

        // Seeds 0 on the first run so music starts unmuted.
        if (!PlayerPrefs.HasKey(MUTE_STAT))
        {
            PlayerPrefs.SetInt(MUTE_STAT, 0);
        }
        // Must run before the check below, because the branches write mainMusic.mute.
        findMuzic();
        // The icons invert the state: the mute icon is visible while muted, and the unmute icon
        // while sound plays.
        if (getMuteStat() == 0)
        {
            mainMusic.mute = false;
            mute.SetActive(false);
            unmute.SetActive(true);
        }
        else
        {
            mainMusic.mute = true;
            mute.SetActive(true);
            unmute.SetActive(false);
        }
    }
    /// <summary>
    /// Schedule: the logo starts at 0.5s, then each of the six buttons follows 0.1s apart, so
    /// btnManabe starts at 1.1s. Every object needs a legacy Animation component holding the named
    /// clip.
    /// </summary>
    IEnumerator startAppAnimations()
    {
        yield return new WaitForSeconds(0.5f);
        logo.GetComponent<Animation>().Play("Zoom");
        yield return new WaitForSeconds(0.1f);
        btnFal.GetComponent<Animation>().Play("Zoom");
        yield return new WaitForSeconds(0.1f);
        btnKetabkhane.GetComponent<Animation>().Play("Zoom");
        yield return new WaitForSeconds(0.1f);
        btnGHazaliat.GetComponent<Animation>().Play("Zoom");
        yield return new WaitForSeconds(0.1f);
        btnExitMain.GetComponent<Animation>().Play("Zoom2");
        yield return new WaitForSeconds(0.1f);
        btnMusic.GetComponent<Animation>().Play("Zoom2");
        yield return new WaitForSeconds(0.1f);
        btnManabe.GetComponent<Animation>().Play("Zoom2");
    }
    /// <summary>
    /// The 1.6s wait lets the transition animation play before LoadScene replaces the scene.
    /// SceneNumber is a build index.
    /// </summary>
    IEnumerator sceneLoader(int SceneNumber)
    {
        sceneManagerAnimator.SetTrigger("start");
        yield return new WaitForSeconds(1.6f);
        SceneManager.LoadScene(SceneNumber);
    }
    public void changeScene(int sceneNumber)
    {
        // The coroutine belongs to this component, so it stops if this GameObject is deactivated
        // or destroyed before the load. Each call starts its own loader.
        StartCoroutine(sceneLoader(sceneNumber));
    }
    private void Update()
    {
        // On Android the back button arrives as KeyCode.Escape, so it follows the same exit path.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
           btnExit();
        }
    }
    public void btnExit()
    {

        // The key is saved in PlayerPrefs, so the panel appears only on the first exit attempt
        // across launches. Every later attempt quits.
        if (PlayerPrefs.HasKey(NAZAR))
        {
            Application.Quit();
        }
        else
        {
            PlayerPrefs.SetInt(NAZAR, 1);
            nazarPanel.SetActive(true);
            nazarPanel.GetComponent<Animator>().SetTrigger("start");
        }
    }
    /// <summary>
    /// If the key is missing, it writes 0 before returning. After any call the key always exists.
    /// </summary>
    public int getMuteStat()
    {
        if (PlayerPrefs.HasKey(MUTE_STAT))
        {
            return PlayerPrefs.GetInt(MUTE_STAT);
        }
        else
        {
            PlayerPrefs.SetInt(MUTE_STAT, 0);
            return PlayerPrefs.GetInt(MUTE_STAT);
        }
    }
    /// <summary>
    /// Toggles the state: a stored 0 becomes 1 and mutes. Any other stored value becomes 0 and
    /// unmutes. The icons are swapped to match.
    /// </summary>
    public void changeMuteStat()
    {
        findMuzic();
        if (getMuteStat() == 0)
        {
            PlayerPrefs.SetInt(MUTE_STAT, 1);
            mainMusic.mute = true;
            mute.SetActive(true);
            unmute.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt(MUTE_STAT, 0);
            mainMusic.mute = false;
            mute.SetActive(false);
            unmute.SetActive(true);
        }
    }
    /// <summary>
    /// Hides the panel, then builds an ACTION_VIEW Intent with a parsed URI, limited by setPackage
    /// to one app package. It is started from UnityPlayer.currentActivity.
    /// </summary>
    public void showNazarBazar()
    {
        nazarPanel.SetActive(false);
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        string ACTION_VIEW = intentClass.GetStatic<string>("ACTION_VIEW");
        // Intent setters return the Intent itself, so Call<AndroidJavaObject> is used and the
        // result is discarded.
        intent.Call<AndroidJavaObject>("setAction", ACTION_VIEW);
        intent.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "myket://comment?id=com.almenix.app.saraiehafez"));
        intent.Call<AndroidJavaObject>("setPackage", "ir.mservices.market");
        AndroidJavaClass uniActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject uniActivity = uniActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
        uniActivity.Call("startActivity", intent);
    }
    /// <summary>
    /// Uses the same intent steps as showNazarBazar.
    /// </summary>
    public void showNazarMyket()
    {
        nazarPanel.SetActive(false);
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        string ACTION_VIEW = intentClass.GetStatic<string>("ACTION_VIEW");
        intent.Call<AndroidJavaObject>("setAction", ACTION_VIEW);
        intent.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "myket://comment?id=com.almenix.app.saraiehafez"));
        intent.Call<AndroidJavaObject>("setPackage", "ir.mservices.market");
        AndroidJavaClass uniActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject uniActivity = uniActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
        uniActivity.Call("startActivity", intent);
    }
    /// <summary>
    /// Same intent steps, but the data is an http address rather than a custom scheme.
    /// </summary>
    public void showNazarIranApps()
    {
        nazarPanel.SetActive(false);
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        string ACTION_VIEW = intentClass.GetStatic<string>("ACTION_VIEW");
        intent.Call<AndroidJavaObject>("setAction", ACTION_VIEW);
        intent.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "http://iranapps.ir/app/com.almenix.app.saraiehafez?a=comment&r=5"));
        intent.Call<AndroidJavaObject>("setPackage", "ir.mservices.market");
        AndroidJavaClass uniActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject uniActivity = uniActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
        uniActivity.Call("startActivity", intent);
    }
    /// <summary>
    /// Reassigns mainMusic on every call to the AudioSource on the GameObject tagged "music",
    /// replacing any Inspector value. If no object has that tag, it fails with a null reference.
    /// </summary>
    public void findMuzic()
    {
        mainMusic = GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>();
    }
    /// <summary>
    /// The panel is activated before its Animator receives "start". Closing only deactivates it,
    /// with no animation.
    /// </summary>
    public void btnOpenManabe()
    {
        ManabePanel.SetActive(true);
        ManabePanel.GetComponent<Animator>().SetTrigger("start");
    }
    public void btnCloseManabe()
    {
        ManabePanel.SetActive(false);
    }
    /// <summary>
    /// Opens a fixed web address in the system's default handler via Application.OpenURL.
    /// </summary>
    public void openURL()
    {
        Application.OpenURL("https://ganjoor.net");
    }
}
