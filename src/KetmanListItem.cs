using UnityEngine;

public class KetmanListItem : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    void OnMouseDown()
    {


        // The number is read from the child TextMesh, which must hold only digits or
        // Convert.ToInt32 throws.
        KetabkhaneUIControler.GHETE_INDEX = System.Convert.ToInt32(this.GetComponentInChildren<TextMesh>().text) - 1;
        KetabkhaneUIControler.GHETE_MODE = true;

    }
}
