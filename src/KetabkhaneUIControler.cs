/*
 * Runs the library scene: a start view with the ketabdar object and a list button, then a paper
 * showing the robaiee list, the ghete list, or one poem's text. PAGE_MODE records the paper
 * content: 0 and 1 are the lists, 2 and 3 the reader for a robaiee or a ghete. List items write
 * ROBAIEE_INDEX or GHETE_INDEX and raise ROBAIEE_MODE or GHETE_MODE. Update polls those flags and
 * calls changeMode, which runs the page-turn coroutine changeModeE. back2Btn, also bound to
 * Escape, steps back a level or leaves for scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class KetabkhaneUIControler : MonoBehaviour
{
    [Header("Game Objects For Animation")]
    public GameObject btnBack = null;
    public GameObject btnBack2 = null;
    public GameObject btnList = null;
    //Animators
    [Header("Animators")]
    public Animator sceneManagerAnimator;
    public Animator paperTTBAnimator;
    [Header("Texts")]
    public Text robaiee_ghete;
    public Text headerText;
    //Game Objects
    [Header("Objects")]
    public GameObject listRobaieeha;
    public GameObject listGheteha;
    public GameObject scroolRobaiee_Ghete;
    public GameObject ketabdar;
    public GameObject paperList;
    public GameObject btnRobaiee;
    public GameObject btnGhete;

    /// <summary>
    /// The indexes are 0-based and are written by RobaieeListItem and GheteListItem; the headers
    /// add 1 for display.
    /// </summary>
    public static int ROBAIEE_INDEX;
    public static int GHETE_INDEX;
    /// <summary>
    /// Raised by list items and cleared in Update before changeMode runs, so each click turns the
    /// page once.
    /// </summary>
    public static bool ROBAIEE_MODE = false;
    public static bool GHETE_MODE = false;
    public static int PAGE_MODE = 0;
    /// <summary>
    /// Handle of the running changeModeE, kept so changeMode can stop it before starting another
    /// turn.
    /// </summary>
    Coroutine pageTurn;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(startAppAnimations());
    }
    /// <summary>
    /// Returns to the start view: it hides the paper and collapses btnBack2, then zooms in the back
    /// and list buttons one after another.
    /// </summary>
    IEnumerator startAppAnimations()
    {
        paperList.SetActive(false);
        scroolRobaiee_Ghete.SetActive(false);
        btnBack2.transform.localScale = Vector3.zero;

        ketabdar.SetActive(true);

        btnBack.SetActive(true);
        btnList.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        btnBack.GetComponent<Animation>().Play("Zoom");
        yield return new WaitForSeconds(0.1f);
        btnList.GetComponent<Animation>().Play("Zoom");
    }
    /// <summary>
    /// Opens the paper on the robaiee list. PAGE_MODE is set to 0 directly, without changeMode, so
    /// a changeMode(0) right afterwards is skipped by its equality check.
    /// </summary>
    IEnumerator startAppAnimations2()
    {
        ketabdar.SetActive(false);
        // Both buttons are collapsed to zero scale before being hidden, so their Zoom animation
        // starts from zero the next time startAppAnimations shows them.
        btnBack.transform.localScale = Vector3.zero;
        btnBack.SetActive(false);
        btnList.transform.localScale = Vector3.zero;
        btnList.SetActive(false);

        listGheteha.SetActive(false);
        paperList.SetActive(false);
        scroolRobaiee_Ghete.SetActive(false);
        PAGE_MODE = 0;
        headerText.text = "لیست رباعی ها";
        listRobaieeha.SetActive(true);
        paperList.SetActive(true);
        yield return new WaitForSeconds(1.0f);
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
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape takes the same path as the on-screen back button.
            back2Btn();
        }
        if (ROBAIEE_MODE)
        {
            ROBAIEE_MODE = false;
            changeMode(2);
        }
        if (GHETE_MODE)
        {
            GHETE_MODE = false;
            changeMode(3);
        }
    }
    /// <summary>
    /// Every branch fires the page-turn trigger and waits 1.4 s, so the content swaps while the
    /// page is covered. PAGE_MODE is set before the wait, so a second call during the turn already
    /// sees the new mode; that call stops this turn, so its late steps don't show its page over the
    /// new one.
    /// </summary>
    IEnumerator changeModeE(int mode)
    {
        if (mode == 0)//حالت لیست اصلی
        {
            PAGE_MODE = 0;
            paperTTBAnimator.SetTrigger("backWard");
            yield return new WaitForSeconds(1.4f);
            listGheteha.SetActive(false);
            scroolRobaiee_Ghete.SetActive(false);
            headerText.text = "لیست رباعی ها";
            listRobaieeha.SetActive(true);
            btnRobaiee.SetActive(true);
            btnGhete.SetActive(true);
        }
        else if (mode == 1)//حالت لیست قطعه ها
        {
            PAGE_MODE = 1;
            paperTTBAnimator.SetTrigger("backWard");
            yield return new WaitForSeconds(1.4f);
            listRobaieeha.SetActive(false);
            scroolRobaiee_Ghete.SetActive(false);
            headerText.text = "لیست قطعه ها";
            btnRobaiee.SetActive(true);
            btnGhete.SetActive(true);
            listGheteha.SetActive(true);
        }
        else if (mode == 2)//حالت رباعی خوانی
        {
            PAGE_MODE = 2;
            paperTTBAnimator.SetTrigger("backWard");
            yield return new WaitForSeconds(1.4f);
            scroolRobaiee_Ghete.SetActive(true);
            listRobaieeha.SetActive(false);
            listGheteha.SetActive(false);
            btnRobaiee.SetActive(false);
            btnGhete.SetActive(false);
            headerText.text = "رباعی شماره " + (ROBAIEE_INDEX + 1).ToString();
            robaiee_ghete.text = FileLoader.getRobaiee(ROBAIEE_INDEX);
            // The text is hidden and shown again after 0.2 s so it redraws with the new poem.
            robaiee_ghete.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            robaiee_ghete.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            scroolRobaiee_Ghete.SetActive(true);
        }
        else//حالت قطعه خوانی
        {
            PAGE_MODE = 3;
            paperTTBAnimator.SetTrigger("backWard");
            yield return new WaitForSeconds(1.4f);
            scroolRobaiee_Ghete.SetActive(true);
            listRobaieeha.SetActive(false);
            listGheteha.SetActive(false);
            btnRobaiee.SetActive(false);
            btnGhete.SetActive(false);
            headerText.text = "قطعه شماره " + (GHETE_INDEX + 1).ToString();
            robaiee_ghete.text = FileLoader.getGhete(GHETE_INDEX);
            robaiee_ghete.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            robaiee_ghete.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            scroolRobaiee_Ghete.SetActive(true);
        }
    }
    public void changeMode(int mode)
    {
        // Requests for the mode already showing are ignored; with PAGE_MODE 1, changeMode(1) does
        // nothing.
        if (PAGE_MODE != mode)
        {
            // Modes 0 to 3 turn the page; 4 or higher opens the paper through startAppAnimations2,
            // which is not tracked in pageTurn.
            if (mode < 4)
            {
                if (pageTurn != null) StopCoroutine(pageTurn);
                pageTurn = StartCoroutine(changeModeE(mode));
            }
            else
            {
                StartCoroutine(startAppAnimations2());
            }
        }
    }
    public void back2Btn()
    {
        // An inactive paper means the start view is showing, so back leaves for scene 0. From a
        // list (0 or 1) it returns to the start view. The robaiee reader (2) goes back to the
        // robaiee list and the ghete reader (3) to the ghete list.
        if (!paperList.activeSelf)
        {
            changeScene(0);
        }
        else
        {
            if (PAGE_MODE == 0)
            {
                StartCoroutine(startAppAnimations());
            }
            else if (PAGE_MODE == 1)
            {
                StartCoroutine(startAppAnimations());
            }
            else if (PAGE_MODE == 2)
            {
                changeMode(0);
            }
            else if (PAGE_MODE == 3)
            {
                changeMode(1);
            }
        }
    }
}
