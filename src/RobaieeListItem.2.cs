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
    private Button button;
    private int _index;
    void Start()
    {
        button = GetComponent<Button>();
        // Listeners are cleared first so the click handler is attached exactly once.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onclick);
    }
    public void setText(int robaieeNumber)
    {
        // Displayed numbers start at 1; the index kept for loading starts at 0.
        _index = robaieeNumber - 1;
        number.text = "رباعی شماره " + robaieeNumber ?? "";
    }
    public void onclick()
    {
        KetabkhaneUIControler.ROBAIEE_INDEX = _index;
        KetabkhaneUIControler.ROBAIEE_MODE = true;
    }
}
