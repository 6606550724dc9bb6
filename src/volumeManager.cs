/*
 * Its Start and Update bodies are empty, so adding it does nothing at runtime.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class volumeManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
