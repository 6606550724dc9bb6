using UnityEngine;

public class spawnCharacter : MonoBehaviour
{
    [SerializeField]
    private GameObject theCharacter;

    
    void Awake()
    {
        // Spawning in Awake means the character exists before any Start runs.
        Instantiate(theCharacter, transform.position, transform.rotation);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
