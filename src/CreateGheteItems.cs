/*
 * After a 2-second delay, Populate creates 34 copies of prefab under contentTransform and numbers
 * them 1 to 34 through GheteListItem.setText.
 */
using UnityEngine;

public class CreateGheteItems : MonoBehaviour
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
        for (int i=0;i<34;i++)
        {
           GameObject o= Instantiate(prefab, contentTransform);
            o.GetComponent<GheteListItem>().setText(i + 1);
        }
      
    }


}
