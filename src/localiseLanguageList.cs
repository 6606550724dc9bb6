using UnityEngine;

public class localiseLanguageList : MonoBehaviour
{

    /// <summary>
    /// One entry per language, in the order used by the options language index.
    /// </summary>
    public localiseMenuStrings[] languages;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
