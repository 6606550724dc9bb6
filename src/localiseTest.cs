using UnityEngine;

public class localiseTest : MonoBehaviour
{

    /// <summary>
    /// A plain string list edited in the Inspector, same shape as localiseMenuStrings.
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
