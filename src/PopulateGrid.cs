/*
 * Fills a scroll content area at start with 495 prefab instances, numbering them 1 to 495 through
 * GhazalListItem.
 */
using UnityEngine;

public class PopulateGrid : MonoBehaviour
{
    public GameObject prefab;
    public Transform contentTransform;
    void Start()
    {
        Populate();
    }

    void Update()
    {

    }
    void Populate()
    {
        for (int index = 0; index < 495; index++)
        {
            GameObject go = Instantiate(prefab, contentTransform);

            go.GetComponent<GhazalListItem>().setText(index + 1);
        }
    }
}
