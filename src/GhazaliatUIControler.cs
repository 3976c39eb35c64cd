/*
 * Runs the ghazal scene as four views: a start view with three figures and two buttons, a
 * scrolling list, a ghazal's text, and its commentary. List items pass a choice through the static
 * GHAZAL_INDEX and PLAY_MODE, which Update polls to open the text view. pageMode records the
 * current view, so the back button and Escape step back one level. Recitations are downloaded per
 * ghazal, played on deklame with Backdeklame alongside while the shared music-tagged source
 * pauses, and a marker on timerPosition follows playback. View changes run as coroutines that
 * trigger the page-turn animation and swap content after a wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GhazaliatUIControler : MonoBehaviour
{
    [Header("Game Objects For Animation")]
    public GameObject btnGhazaliat;
    public GameObject btnBack;
    public GameObject btnBack2;
    public GameObject khataPanle;
    public GameObject downloadPanle;
    

    [Header("Animators")]
    public Animator sceneManagerAnimator;
    public Animator paperTTBAnimator;
    [Header("Page Items")]
    public GameObject navazande;
    public GameObject naghal;
    public GameObject tonbakzan;
    public GameObject panelOfList;
    public GameObject scroolOfPanelOfList;
    public GameObject timerPosition;
    public GameObject playMode;
    [Header("Audio Source")]
    public AudioSource deklame;
    public AudioSource Backdeklame;
    [Header("Texes")]
    public Text headerText;
    public Text ghazalText;
    public Text btnTafsirText;
    public Text darsadText;
    [Header("Recitation Server")]
    public string audioServer = "https://audio.example";
    /// <summary>
    /// Set by GhazalListItem on click and cleared by Update on the next frame, which then opens the
    /// text view for GHAZAL_INDEX.
    /// </summary>
    public static bool PLAY_MODE = false;
    public static int GHAZAL_INDEX;
    /// <summary>
    /// 0 list or start view, 1 ghazal text, 2 commentary; btnStartAnim1 and btnTafsir choose their
    /// next view from it.
    /// </summary>
    public static int pageMode;

    /// <summary>
    /// 0 means no clip loaded, so play downloads one; 1 means paused, so play resumes; 2 means a
    /// clip is loaded, so play restarts it from the start.
    /// </summary>
    int playerMode;
    

    private void Start()
    {
        StartCoroutine(startAppAnimations());
    }

    IEnumerator startAppAnimations()
    {
        // Needs an object tagged music in the scene; the background music is restarted only if it
        // has stopped.
        GameObject o = GameObject.FindGameObjectWithTag("music");
        if(!o.GetComponent<AudioSource>().isPlaying)
        o.GetComponent<AudioSource>().Play();
     
        playerMode = 0;
        pageMode = 0;
        headerText.text = "لیست غزلیات";
        btnTafsirText.text = "تفسیر غزل";
        yield return new WaitForSeconds(0.5f);
        panelOfList.SetActive(false);
        playMode.SetActive(false);
        // btnBack2 stays at zero scale until startAppAnimations2 plays its Zoom animation.
        btnBack2.transform.localScale = Vector3.zero;
        scroolOfPanelOfList.SetActive(false);
        navazande.SetActive(true);
        naghal.SetActive(true);
        tonbakzan.SetActive(true);
        btnGhazaliat.SetActive(true);
        btnBack.SetActive(true);
        yield return new WaitForSeconds(0.4f);
        btnGhazaliat.GetComponent<Animation>().Play("Zoom");
        yield return new WaitForSeconds(0.1f);
        btnBack.GetComponent<Animation>().Play("Zoom");
    }

    IEnumerator startAppAnimations2()
    {
        navazande.SetActive(false);
        naghal.SetActive(false);
        tonbakzan.SetActive(false);
        btnGhazaliat.SetActive(false);
        btnBack.SetActive(false);
        
        panelOfList.SetActive(true);
        scroolOfPanelOfList.SetActive(true);
        yield return new WaitForSeconds(1.5f);

        // appear back btn 
        paperTTBAnimator.SetTrigger("start");
        yield return new WaitForSeconds(.1f);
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
    /// Steps back one view: from the list (pageMode 0) to the start view, from the ghazal text to
    /// the list, and from the commentary to the ghazal text.
    /// </summary>
    public void btnStartAnim1()
    {
        if(pageMode==0)
        StartCoroutine(startAppAnimations());
        else if(pageMode==1)
            StartCoroutine(changeMode(0));
        else
            StartCoroutine(changeMode(1));
    }

    public void btnStartAnim2()
    {
        StartCoroutine(startAppAnimations2());
    }

    /// <summary>
    /// The branch is chosen by playerMode. Resuming after Pause continues from the paused time.
    /// Mode 2 calls Stop before Play so the clip starts again from zero.
    /// </summary>
    IEnumerator downloadAndPlayMp3(int ghazalIndex)
    {
       if(playerMode==1)
        {
            deklame.Play();
            Backdeklame.Play();
            GameObject o1 = GameObject.FindGameObjectWithTag("music");
            o1.GetComponent<AudioSource>().Pause();
        }
        else if(playerMode == 2)
        {
            timerPosition.transform.localPosition = new Vector3(-1200f, 0, 0);
            deklame.Stop();
            Backdeklame.Stop();
            deklame.Play();
            Backdeklame.Play();
            GameObject o1 = GameObject.FindGameObjectWithTag("music");
            o1.GetComponent<AudioSource>().Pause();
        }
        else
        {
            // Logs the built URL to the console.
            string url = urlCreator(ghazalIndex);
                print(url);
                timerPosition.transform.localPosition = new Vector3(-1200f, 0, 0);
                downloadPanle.GetComponent<Animation>().Play("DownloadPanelZoom");
                darsadText.text = 0 + " %";
                using (WWW www = new WWW(url))
                {
                downloadPanle.GetComponent<Animation>().Play("DownloadPanelZoom");
            // While the download runs, each frame refreshes the percentage and restarts the idle
            // animation whenever the previous one has ended.
            while (!www.isDone)
            {
                if (!downloadPanle.GetComponent<Animation>().isPlaying)
                {
                    downloadPanle.GetComponent<Animation>().Play("DownloadPanelIdle");
                }
                // Lerp from 0 to 100 turns progress 0.374 into 37.4, which RoundToInt shows as "37
                // %".
                darsadText.text = Mathf.RoundToInt(Mathf.Lerp(0f, 100f, www.progress)) +" "+ "%";

                yield return null;
            }
            
                yield return www;
           
               // An empty error means the clip arrived. playerMode becomes 2, so later presses
               // replay the clip without downloading.
               if(string.IsNullOrEmpty(www.error))
                {
                    downloadPanle.GetComponent<Animation>().Play("DownloadPanelUnZoom");
                    deklame.clip = www.GetAudioClip();
                    deklame.Play();
                    Backdeklame.Play();
                    GameObject o1 = GameObject.FindGameObjectWithTag("music");
                    o1.GetComponent<AudioSource>().Pause();
                    playerMode = 2;
                }
                else
                {
                    // On failure the download panel collapses to zero scale and the error panel
                    // animates in. playerMode stays 0, so the next press tries the download again.
                    downloadPanle.GetComponent<Animation>().Stop();
                    downloadPanle.transform.localScale = Vector3.zero;
                    khataPanle.GetComponent<Animation>().Play("KhataPanel");
                }
                }
             
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (deklame.isPlaying)
        {
            // The marker moves from -1200 at the start to -100 at the end; at 100 s of a 200 s
            // clip it sits at -1200 + 1100 × 0.5 = -650.
            timerPosition.transform.localPosition = new Vector3(-1200f + 1100 * (deklame.time / deklame.clip.length), 0, 0);
        }

        // The flag is cleared before changeMode starts, so each click opens the text view once.
        if (PLAY_MODE)
        {
            PLAY_MODE = false;
            StartCoroutine(changeMode(1));
        }

        // An active navazande means the start view is showing, so Escape leaves the scene;
        // otherwise it steps back like the back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(navazande.activeSelf)
            changeScene(0);
            else
                btnStartAnim1();
        }
    }

    public string urlCreator(int ghazalIndex)
    {
        // Pads the 1-based number to three digits: index 4 gives "005", index 41 gives "042",
        // index 149 gives "150" with no padding.
        if ((ghazalIndex + 1) >= 1 && (ghazalIndex + 1) < 10)
        {
            return audioServer + "/app/Hafez/Hafez%20-%2000" + (ghazalIndex + 1) + ".mp3";
        }
        else if ((ghazalIndex + 1) >= 10 && (ghazalIndex + 1) < 100)
        {
            return audioServer + "/app/Hafez/Hafez%20-%200" + (ghazalIndex + 1) + ".mp3";
        }
        else
        {
            return audioServer + "/app/Hafez/Hafez%20-%20" + (ghazalIndex + 1) + ".mp3";
        }
    }

    /// <summary>
    /// Plays the recitation for GHAZAL_INDEX, the ghazal last opened from the list.
    /// </summary>
    public void btnPlayMp3()
    {
        StartCoroutine(downloadAndPlayMp3(GHAZAL_INDEX));
    }
    IEnumerator changeMode(int mode)
    {
        if (mode==0)
        {
            // Pauses any recitation and resumes the music before returning to the list.
            btnPuse();
            //start music
             GameObject o = GameObject.FindGameObjectWithTag("music");
            if(!o.GetComponent<AudioSource>().isPlaying)
            o.GetComponent<AudioSource>().Play();
            // Resetting playerMode to 0 makes the next play download again, because a different
            // ghazal may then be chosen.
            playerMode = 0;
            pageMode = 0;
            paperTTBAnimator.SetTrigger("backWard");
            timerPosition.transform.localPosition = new Vector3(-1200f, 0, 0);
            
            yield return new WaitForSeconds(1.4f);
            playMode.SetActive(false);
            headerText.text = "لیست غزلیات";
            scroolOfPanelOfList.SetActive(true);
            btnTafsirText.text = "تفسیر غزل";

        }
        else if(mode==1)
        {
            pageMode = 1;
            paperTTBAnimator.SetTrigger("backWard");
            yield return new WaitForSeconds(1.1f);
            scroolOfPanelOfList.SetActive(false);
            // Ghazal lines are kept unwrapped with Overflow; the commentary branch switches to
            // Wrap for running prose.
            ghazalText.horizontalOverflow = HorizontalWrapMode.Overflow;
            ghazalText.text = FileLoader.getGhazal(GHAZAL_INDEX);
            headerText.text = "غزل شماره "+ (GHAZAL_INDEX+1);
            playMode.SetActive(false);
            yield return new WaitForSeconds(.1f);
            playMode.SetActive(true);
            btnTafsirText.text = "تفسیر غزل";
        }
        else
        {
            pageMode = 2;
            paperTTBAnimator.SetTrigger("backWard");
            scroolOfPanelOfList.SetActive(false);
            yield return new WaitForSeconds(1.1f);
            ghazalText.horizontalOverflow = HorizontalWrapMode.Wrap;
            ghazalText.text = FileLoader.getTafsir(GHAZAL_INDEX);
            // The text object is turned off and on across short waits, like playMode below, so it
            // redraws with the new content.
            ghazalText.gameObject.SetActive(false);
            headerText.text = "تفسیر غزل شماره " + (GHAZAL_INDEX + 1);
            yield return new WaitForSeconds(.01f);
            ghazalText.gameObject.SetActive(true);
            yield return new WaitForSeconds(.01f);
            playMode.SetActive(false);
            yield return new WaitForSeconds(.01f);
            playMode.SetActive(true);
            btnTafsirText.text = "متن غزل";
        }
    }


    /// <summary>
    /// Toggles between the ghazal text (1) and its commentary (2); from any other view it opens the
    /// text. The button label is updated by changeMode.
    /// </summary>
    public void btnTafsir()
    {
        if (pageMode==1)
        StartCoroutine(changeMode(2));
        else
          StartCoroutine(changeMode(1));
    }

    /// <summary>
    /// Acts only while a recitation is playing: it resumes the background music and pauses both
    /// sources, and playerMode 1 makes the next play continue from the same point.
    /// </summary>
    public void btnPuse()
    {
        if (deklame.isPlaying)
        {
            GameObject o = GameObject.FindGameObjectWithTag("music");
            if (!o.GetComponent<AudioSource>().isPlaying)
                o.GetComponent<AudioSource>().Play();
            deklame.Pause();
            Backdeklame.Pause();
            playerMode = 1;
        }
    }




}
