/*
 * Every frame, in the editor too, this lays out the panel's parts from PanelFunctions' width and
 * the light's falloff offset. The sprite, colliders, mask, particles and magnet position range all
 * follow these two values, so editing either updates the layout at once.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

[ExecuteInEditMode]
public class PanelSettings : MonoBehaviour
{

    [SerializeField] private Transform bottomPoint;
    [SerializeField] private BoxCollider2D magneticFieldCollider;
    [SerializeField] private BoxCollider2D LeftCollider;
    [SerializeField] private BoxCollider2D RightCollider;
    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private Transform lightObject;
    [SerializeField] private Light2D myLight;
    [SerializeField] private Transform maskObject;
    [SerializeField] private Transform myChevronParticles;
    [SerializeField] private Transform myTrailParticles;
    [SerializeField] private ParticleSystem myTrailParticleSystem;

    [SerializeField] private PanelConnectionData myConnectionData;
    [SerializeField] private PanelFunctions topLevelScript;

    [SerializeField] private float myID;

    void Start()
    {

    }

    void Update()
    {
        spriteRenderer.size = new Vector2(topLevelScript.panelWidth, 1f);

        // Falloff y is negative, so the field is centred halfway down: y -10 gives offset -5 and
        // height 10.
        float yOffset = myLight.shapeLightFalloffOffset.y / 2f;
        float boxSize = Mathf.Abs(myLight.shapeLightFalloffOffset.y);

        magneticFieldCollider.offset = new Vector2(0f, yOffset);
        // The side colliders are 1 unit wide and inset half a unit from each edge: width 3 puts
        // them at x ±1.
        LeftCollider.offset = new Vector2(-(spriteRenderer.size.x / 2f - 0.5f), yOffset);
        RightCollider.offset = new Vector2((spriteRenderer.size.x / 2f - 0.5f), yOffset);

        // The central field fills the width between the two side colliders: width 3 leaves 1.
        magneticFieldCollider.size = new Vector2(spriteRenderer.size.x - 2f, boxSize);
        LeftCollider.size = new Vector2(1f, boxSize);
        RightCollider.size = new Vector2(1f, boxSize);

        bottomPoint.localPosition = new Vector2(0, myLight.shapeLightFalloffOffset.y);

        lightObject.localScale = new Vector3(spriteRenderer.size.x / 1.41f, 1);

        // The mask spans the field plus one unit above and below: height 10 gives scale y 12,
        // centred at y -6.
        maskObject.localScale = new Vector3(spriteRenderer.size.x, (boxSize + 2f));
        maskObject.localPosition = new Vector3(0, -(boxSize / 2f) - 1f, 0f);

        // Magnets may sit between the side collider centres, -1 to 1 for width 3.
        myConnectionData.positionRange = new Vector2(-(spriteRenderer.size.x / 2f - 0.5f), (spriteRenderer.size.x / 2f - 0.5f));

        myChevronParticles.localPosition = new Vector3(0f, bottomPoint.localPosition.y, 0f);
        myTrailParticles.localPosition = new Vector3(0f, bottomPoint.localPosition.y, 0f);
        var myShape = myTrailParticleSystem.shape;
        myShape.scale = new Vector3(spriteRenderer.size.x / 2f, 1f, 1f);
    }
}
