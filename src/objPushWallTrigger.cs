using UnityEngine;

public class objPushWallTrigger : MonoBehaviour
{
    public bool characterOnly = true;
    public bool canBePushed = true;

    
    [SerializeField]
    private objPushWall myWall;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only objects on layers 6 or 10 count. The wall sets canBePushed so that only one trigger
    /// responds at a time.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        if(canBePushed == true)
        {

            if (collision.gameObject.layer == 10 || collision.gameObject.layer == 6)
            {

                myWall.attemptRotate();
            }
        }
       
    }


}
