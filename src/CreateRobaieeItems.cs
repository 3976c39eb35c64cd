/*
 * After a 2-second delay, Populate creates 42 copies of prefab under contentTransform and numbers
 * them 1 to 42 through RobaieeListItem.setText.
 */
using UnityEngine;

public class CreateRobaieeItems : MonoBehaviour
{
    [Header("GameObjects")]
    public GameObject prefab;
    public Transform contentTransform;
    private void Start()
    {
        Invoke("Populate", 2.0f);
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    void Populate()
    {
        for (int i=0;i<42;i++)
        {
           GameObject o= Instantiate(prefab, contentTransform);
            o.GetComponent<RobaieeListItem>().setText(i + 1);
        }
      
    }


}
