/*
 * Awake and OnEnable destroy this object when more than one object carries the music tag; Awake
 * also marks it to survive scene loads.
 */
using UnityEngine;
 
public class DontDestroy : MonoBehaviour
{
 
   void Awake()
   {
      if (GameObject.FindGameObjectsWithTag ("music").Length > 1)
      {
         Destroy(this.gameObject);
      }
      
      DontDestroyOnLoad(this.gameObject);
   }

    private void OnEnable()
    {
        if (GameObject.FindGameObjectsWithTag("music").Length > 1)
        {
            Destroy(this.gameObject);
        }
    }
}
