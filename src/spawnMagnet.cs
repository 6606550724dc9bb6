using UnityEngine;

public class spawnMagnet : MonoBehaviour
{
    [SerializeField]
    private GameObject magnetPrefab;

    
    // Start is called before the first frame update
    void Start()
    {
        spawnNewMagnet();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Public so it can be called again; each call adds another instance, and none are removed.
    /// </summary>
    public void spawnNewMagnet()
    {
        Instantiate(magnetPrefab, transform.position, transform.rotation);
    }
}
