using UnityEngine;

public class localiseMenuStrings : MonoBehaviour
{

    /// <summary>
    /// Every language must list its items in the same order, since localisedTextID indexes them.
    /// </summary>
    public string[] menuItems;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
