using UnityEngine;
using UnityEngine.UI;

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
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onclick);

    }





    public void setText(int robaieeNumber)
    {
        // setText must run before a click, since _index stays 0 until then.
        _index = robaieeNumber - 1;
        number.text =  "رباعی شماره "+robaieeNumber;
    }

    public void onclick()
    {
        KetabkhaneUIControler.ROBAIEE_INDEX = _index;
        KetabkhaneUIControler.ROBAIEE_MODE = true;

    }

}
