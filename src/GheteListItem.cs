/*
 * A ghete list entry that keeps its 0-based index and, when clicked, asks KetabkhaneUIControler to
 * open that ghete.
 */
using UnityEngine;
using UnityEngine.UI;

public class GheteListItem : MonoBehaviour
{
    [Header("RTLTexts")]
    public Text number;
    Button button;
    int _index;
    void Start()
    {
        
        button = GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onclick);

    }
    



    public void setText(int gheteNumber)
    {
        // The label shows the 1-based number while _index keeps it 0-based; setText(7) stores 6.
        // Until setText runs, _index is 0.
        _index = gheteNumber - 1;
        number.text =  "قطعه شماره "+gheteNumber;
    }

    public void onclick()
    {
        KetabkhaneUIControler.GHETE_INDEX = _index;
        KetabkhaneUIControler.GHETE_MODE = true;


    }
}
