using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the library page; page is 0 for the menu, 1 for a fragment and 2 for a quatrain.
/// </summary>
public class KetabkhaneUIControler : MonoBehaviour
{

    [Header("Game Objects For Animation")]
    public GameObject btnKetabkhane;
    public GameObject btnBack;
    public GameObject btnBack2;
    public GameObject panelGhete;
    public GameObject panelRobaiee;
    [Header("Paper Objects")]
    public GameObject paperGhete;
    public GameObject paperRobaiee;
    [Header("Animators")]
    public Animator sceneManagerAnimator;
    public Animator paperLTRAnimator;
    [Header("Texts")]
    public Text headerText;
    public Text ghazalText;
    [Header("Game Objects")]
    public GameObject scroolOfPanelOfGhete;
    public GameObject scroolOfPanelOfRobaiee;
    /// <summary>
    /// Set by list items and consumed once in Update, which opens the entry at the matching index.
    /// </summary>
    public static bool GHETE_MODE = false;
    public static int GHETE_INDEX;
    public static bool ROBAIEE_MODE = false;
    public static int ROBAIEE_INDEX;
    public static int page;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(startAppAnimations());
    }

    // Update is called once per frame
    void Update()
    {
        if (GHETE_MODE)
        {
            GHETE_MODE = false;
            StartCoroutine(changeMode(1));
        }
        if (ROBAIEE_MODE)
        {
            ROBAIEE_MODE = false;
            StartCoroutine(changeMode(2));
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (btnKetabkhane.activeSelf)
                changeScene(0);
            else
                btnStartAnim1();
        }
    }

    IEnumerator startAppAnimations()
    {
        // Resets the page to 0 so the back button and Escape start from the menu again.
        page = 0;
        panelGhete.SetActive(false);
        panelRobaiee.SetActive(false);
        paperGhete.SetActive(false);
        paperRobaiee.SetActive(false);
        btnBack2.transform.localScale = Vector3.zero;
        panelGhete.SetActive(false);
        panelRobaiee.SetActive(false);
        paperGhete.SetActive(false);
        paperRobaiee.SetActive(false);
        headerText.text = "کتابخانه";
        yield return new WaitForSeconds(0.5f);
        btnKetabkhane.SetActive(true);
        btnBack.SetActive(true);
        yield return new WaitForSeconds(0.4f);
        btnKetabkhane.GetComponent<Animation>().Play("Zoom");
        yield return new WaitForSeconds(0.1f);
        btnBack.GetComponent<Animation>().Play("Zoom");
    }

    /// <summary>
    /// index 1 opens the fragment list and index 2 the quatrain list; any other value shows
    /// neither.
    /// </summary>
    IEnumerator startAppAnimations2(int index )
    {
        btnKetabkhane.SetActive(false);
        btnBack.SetActive(false);

        yield return new WaitForSeconds(1.5f);
        if(index==1)
        { page = 1; panelGhete.SetActive(true); scroolOfPanelOfGhete.SetActive(true); paperGhete.SetActive(true); }
        else if(index==2)
        { page = 2; panelRobaiee.SetActive(true); scroolOfPanelOfRobaiee.SetActive(true); paperRobaiee.SetActive(true); }

        paperLTRAnimator.SetTrigger("start");
        yield return new WaitForSeconds(0.1f);
        btnBack2.GetComponent<Animation>().Play("Zoom");

    }
    IEnumerator sceneLoader(int SceneNumber)
    {
        sceneManagerAnimator.SetTrigger("start");
        yield return new WaitForSeconds(1.6f);
        SceneManager.LoadScene(SceneNumber);
    }

    public void changeScene(int sceneNumber)
    {
        StartCoroutine(sceneLoader(sceneNumber));
    }

    /// <summary>
    /// From page 1 back goes to the menu, but from page 2 it calls changeMode(2), which redisplays
    /// the same quatrain.
    /// </summary>
    public void btnStartAnim1()
    {
        if(page==0)
        StartCoroutine(startAppAnimations());
        else if(page==1)
            StartCoroutine(changeMode(0));
        else
            StartCoroutine(changeMode(2));
    }

    public void btnStartAnim2(int index)
    {
        StartCoroutine(startAppAnimations2(index));
    }
    /// <summary>
    /// Waits 1.4 seconds for the paper to animate away, then hides every panel before showing the
    /// one for index.
    /// </summary>
    IEnumerator changeMode(int index)
    {
        paperLTRAnimator.SetTrigger("backWard");
        yield return new WaitForSeconds(1.4f);
        paperGhete.SetActive(false);
        paperRobaiee.SetActive(false);
        panelGhete.SetActive(false);
        panelRobaiee.SetActive(false);
        // Overflow keeps each line of a verse unwrapped.
        ghazalText.horizontalOverflow = HorizontalWrapMode.Overflow;
        if(index==0)
        {page = 0; panelRobaiee.SetActive(false); panelGhete.SetActive(false); headerText.text = "کتابخانه"; ghazalText.text = ""; paperGhete.SetActive(false); paperRobaiee.SetActive(false); }
        else if(index==1)//ghete
        {page = 1;panelGhete.SetActive(true);headerText.text = "قطعه شماره " + (GHETE_INDEX+1);ghazalText.text= FileLoader.getGhete(GHETE_INDEX);paperGhete.SetActive(true);  }
        else if (index==2)//robaiee
        {page = 2;panelRobaiee.SetActive(true);headerText.text = "رباعی شماره " + (ROBAIEE_INDEX +1);ghazalText.text = FileLoader.getRobaiee(ROBAIEE_INDEX);paperRobaiee.SetActive(true);}
    }

}
