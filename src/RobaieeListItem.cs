using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One quatrain entry; it stores a zero-based index and signals the library controller through its
/// statics.
/// </summary>
public class RobaieeListItem : MonoBehaviour
{
    [Header("RTLTexts")]
    public Text number;
    int _index;
    Button button;
    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<Button>();
        // Listeners are cleared first so the click handler is attached exactly once.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onclick);

    }





    public void setText(int robaieeNumber)
    {
        // setText must run before a click, since _index stays 0 until then.
        // Displayed numbers start at 1; the index kept for loading starts at 0.
        _index = robaieeNumber - 1;
        number.text =  "رباعی شماره "+robaieeNumber;
    }

    public void onclick()
    {
        KetabkhaneUIControler.ROBAIEE_INDEX = _index;
        KetabkhaneUIControler.ROBAIEE_MODE = true;

    }

}
