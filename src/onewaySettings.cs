using UnityEngine;


[ExecuteAlways]
public class oneWaySettings : MonoBehaviour
{
    [SerializeField]
    [Range(2f, 15f)]
    private int platformLength = 4;

    private bool validated;

    [SerializeField]
    private SpriteRenderer mySR;
    [SerializeField]
    private Transform rightHolder;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // OnValidate only raises a flag, and the resize runs on the next Update, which
        // ExecuteAlways also runs in edit mode. A length of 4 gives a 4x1 sprite with rightHolder
        // at local x 4.
        if(validated == true)
        {
            mySR.size = new Vector2(platformLength, 1);
            rightHolder.localPosition = new Vector3(platformLength, 0, 0);
            validated = false;
        }
    }


    void OnValidate()
    {
        validated = true;
    }
}
