/*
 * Applies one tag, layer, collider mask or active state to three AreaEffector2D objects (main,
 * left and right) at once. PanelColour uses the layer change to move them between layers 2 and 11
 * every frame.
 */
using UnityEngine;

public class PanelFieldManager : MonoBehaviour
{
    [SerializeField] private GameObject mainEffectorObj;
    [SerializeField] private GameObject rightEffectorObj;
    [SerializeField] private GameObject leftEffectorObj;
    private AreaEffector2D mainEffector;
    private AreaEffector2D rightEffector;
    private AreaEffector2D leftEffector;

    void Start()
    {
        GetComponents();
    }

    void GetComponents(){
        mainEffector = mainEffectorObj.GetComponent<AreaEffector2D>();
        leftEffector = leftEffectorObj.GetComponent<AreaEffector2D>();
        rightEffector = rightEffectorObj.GetComponent<AreaEffector2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void changeTheTag(string newTag){
        mainEffectorObj.tag = newTag;
        leftEffectorObj.tag = newTag;
        rightEffectorObj.tag = newTag;
    }

    public void changeTheColliderMask(LayerMask newMask){
        // The effector references are cached in Start, so in edit mode they are fetched here
        // first; without this they would still be null.
        if(!Application.isPlaying){
            GetComponents();
        }
        mainEffector.colliderMask = newMask;
        leftEffector.colliderMask = newMask;
        rightEffector.colliderMask = newMask;
    }

    public void changeTheLayer(int newLayer){
        mainEffectorObj.layer = newLayer;
        leftEffectorObj.layer = newLayer;
        rightEffectorObj.layer = newLayer;
    }

    /// <summary>
    /// Activating or deactivating the three objects together turns the whole field on or off.
    /// </summary>
    public void toggleEffectors(bool on){
        mainEffectorObj.SetActive(on);
        leftEffectorObj.SetActive(on);
        rightEffectorObj.SetActive(on);
    }
}
