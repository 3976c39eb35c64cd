/*
 * A ghazal list entry that shows its number and, when clicked, asks GhazaliatUIControler to open
 * that ghazal.
 */
using UnityEngine;
using UnityEngine.UI;

public class GhazalListItem : MonoBehaviour
{
    [Header("RTLTexts")]
    public Text number;
    Button button;
    // Start is called before the first frame update
    void Start()
    {

        button = GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onclick);

    }




    public void setText(int ghazalNumber)
    {

        number.text =  (""+ ghazalNumber);
    }

    public void onclick()
    {
        // Parses the displayed number back, so the text must hold only the digits written by
        // setText; for "12" the index is 11.
        GhazaliatUIControler.GHAZAL_INDEX = System.Convert.ToInt32(number.text) - 1;
        GhazaliatUIControler.PLAY_MODE = true;



    }
}
