/*
 * When an object tagged Manager exists, clones the given tilemap as a child shadow that sits 0.8
 * units lower, is tinted shadowColour and draws at sorting order -1.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class tilemapShadows : MonoBehaviour
{
    [SerializeField]
    private GameObject tileMapToClone;
    [SerializeField]
    private Color shadowColour;
    // Start is called before the first frame update
    void Start()
    {
        if(GameObject.FindGameObjectWithTag("Manager") != null)
        {
            GameObject myClone = Instantiate(tileMapToClone);
            myClone.name = "Tilemap Shadow";
            myClone.transform.parent = gameObject.transform;
            // Removing the colliders and rigidbody leaves the shadow visual only.
            Destroy(myClone.GetComponent<TilemapCollider2D>());
            Destroy(myClone.GetComponent<CompositeCollider2D>());
            Destroy(myClone.GetComponent<Rigidbody2D>());
            myClone.transform.localPosition = new Vector3(0, -.8f, 0);
            myClone.GetComponent<Tilemap>().color = shadowColour;
            myClone.GetComponent<TilemapRenderer>().sortingOrder = -1;
        }


    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
