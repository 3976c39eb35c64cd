/*
 * Requests one Tapsell ad per scene per app run. Start initializes the SDK, and checkScene
 * requests an ad unless the active scene is build index 0 or already marked. When an ad arrives,
 * it is stored and shown 3 seconds later by showBNR. showBNR then marks the current scene in a
 * static array shared by all instances, so later visits to that scene skip the request.
 */
using UnityEngine;
using TapsellSDK;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TapsellCodes : MonoBehaviour
{
    TapsellAd ad;
    TapsellNativeBannerAd nativeAd;
    /// <summary>
    /// Static, so it survives scene loads for the whole run. It is indexed by build index and has
    /// slots 0 to 3.
    /// </summary>
    private static bool[] tablighInSecenes = new bool[4];

    private void Start()
    {
        //Initialize Tapsell
        Tapsell.initialize("YOUR_TAPSELL_APP_KEY");
        checkScene();
    }
    public void showBannerBeinabeini()
    {
        Tapsell.requestAd("YOUR_TAPSELL_ZONE_ID", true,
        // onAdAvailable
        (TapsellAd result) => {
           Debug.Log("Action: onAdAvailable");
            ad = result;
            // The ad is kept in a field because Invoke calls by name and passes no arguments. If
            // this component is destroyed within the 3 seconds, for example by a scene change,
            // showBNR does not run.
            Invoke("showBNR",3);
        },
        // onNoAdAvailable
        (string zoneId) => {
            Debug.Log("No Ad Available");
        },
        // onError
        (TapsellError error) => {
            Debug.Log(error.error);
        },
        // onNoNetwork
        (string zoneId) => {
            Debug.Log("No Network");
        },
        // onExpiring
        (TapsellAd result) => { Debug.Log("Expiring"); });
    }
    public void showBNR()
    {
        TapsellShowOptions showOptions = new TapsellShowOptions();
        // Tapsell Back Button
        showOptions.backDisabled = false;
        //  لود شدن بازی در حالت تمام صفحه
        showOptions.immersiveMode = false;
        // حالت چرخش تبلیغ بر حسب اسکرین اپلیکیشن
        showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
        showOptions.showDialog = true;

        // Start showing ad
        Tapsell.showAd(ad, showOptions);
        Scene currentScene = SceneManager.GetActiveScene();
        // The scene is marked only after a show. A no-ad, error or no-network result leaves it
        // unmarked, so the next Start in that scene requests again.
        tablighInSecenes[currentScene.buildIndex] = true;
    }
    public void checkScene()
    {
        Scene currentScene = SceneManager.GetActiveScene();
        if (!tablighInSecenes[currentScene.buildIndex] && currentScene.buildIndex!=0)
        {
            showBannerBeinabeini();
        }
    }
}
