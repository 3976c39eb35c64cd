/*
 * Runs the fal scene: startAppAnimations hides the ghazal and tafsir buttons, then reveals the
 * back button, paper and fal button in turn. getFal picks a random entry of FileLoader.falResults,
 * and getGhazal and getTafsir reuse that same randomFal to show the matching ghazal and tafsir
 * under a numbered header. Every text change goes through setTxvFalText, which plays the paper
 * animation before swapping the text and only then turns the ghazal and tafsir buttons on, so they
 * appear after the first fal. Escape or changeScene plays the transition and loads a scene by
 * build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FalUIControler : MonoBehaviour
{
    [Header ("Game Objects For Animation")]
    public GameObject btnBack;
    public GameObject btnFal;
    public GameObject paperFal;
    [Header("Animators")]
    public Animator sceneManagerAnimator;
    public Animator paperLTRAnimator;
    [Header("Texts")]
    public Text txvFal;
    [Header("Game Objects")]
    public GameObject listContent;
    public GameObject btnGhazal;
    public GameObject btnTafsir;
    int randomFal;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(startAppAnimations());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            changeScene(0);
             }
    }
    IEnumerator startAppAnimations()
    {
        btnGhazal.SetActive(false);
        btnTafsir.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        //open back btn
        btnBack.GetComponent<Animation>().Play("Zoom");
        yield return new WaitForSeconds(0.3f);
        // appear paper 
        paperLTRAnimator.SetTrigger("start");
        yield return new WaitForSeconds(1f);
        paperLTRAnimator.SetBool("startStat", false);
        btnFal.GetComponent<Animation>().Play("Zoom");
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

    public void getFal()
    {
        
        // Random.Range with ints excludes its upper bound, so the index falls in 0..Length-2; for
        // 500 lines that is 0..498.
        randomFal = Random.Range(0, FileLoader.falResults.Length-1);

        StartCoroutine(setTxvFalText(FileLoader.getFal(randomFal)));
    }

    public void getGhazal()
    {
        StartCoroutine(setTxvFalText("غزل شماره "+(randomFal+1)+"\n"+FileLoader.getGhazal(randomFal)));

    }
    public void getTafsir()
    {
        StartCoroutine(setTxvFalText("غزل شماره " + (randomFal + 1) + "\n" + FileLoader.getTafsir(randomFal)));
    }

    IEnumerator setTxvFalText (string st)
    {
        // startStat is cleared in startAppAnimations, so "idle" is triggered unless another
        // controller sets startStat again.
        if (paperLTRAnimator.GetBool("startStat"))
        {
            paperLTRAnimator.SetTrigger("start");
            yield return new WaitForSeconds(1f);
            paperLTRAnimator.SetBool("startStat", false);
        }
        else
        {
            paperLTRAnimator.SetTrigger("idle");
        }

        yield return new WaitForSeconds(1.2f);
        txvFal.text = st;
        yield return new WaitForSeconds(0.1f);
        // Deactivating and reactivating the text and list content makes them re-enable, so the
        // layout is rebuilt around the new text.
        txvFal.gameObject.SetActive(false);
        txvFal.gameObject.SetActive(true);
        listContent.gameObject.SetActive(false);
        listContent.gameObject.SetActive(true);

        btnGhazal.SetActive(true);
        btnTafsir.SetActive(true);
    }
}
