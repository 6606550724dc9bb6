/*
 * Keeps the list of MagnetConnection objects attached to a panel and holds the snapping rules a
 * connecting magnet reads: position, range, distance, rotation, theft and platform. Connecting or
 * disconnecting a magnet updates the list and fires the matching event on the parent
 * PanelFunctions, which Start must have found first.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelConnectionData : MonoBehaviour
{
    [SerializeField,Tooltip("Should the magnet snap to a specific X point?")] public bool forcePositionOnPanel;
    [SerializeField] public float connectionPointPosition;
    [SerializeField, Tooltip("Should the magnet be limited to a range of X points?")]  public bool constrainPositionInRange;
    [SerializeField,Tooltip("X should be left, or down. Y should right right, or up")] public Vector2 positionRange;
    [SerializeField, Tooltip("Should the magnet snap to a specific Y point?")] public bool forceDistanceFromPanel;
    [SerializeField] public float connectionPointDistance;
    [SerializeField, Tooltip("Should the magnet snap to a specific rotation?")] public bool forceRotation;
    [SerializeField, Tooltip("Should it rip the magnet out of the character's hands")] public bool stealMagnet;
    [SerializeField, Tooltip("Should the magnet become a platform after it connects?")] public bool makePlatform;
    [SerializeField, Tooltip("Have magnet choose where its a platform at runtime")] public bool updatePlatformAtRuntime;
    public List<MagnetConnection> connectedMagnets;
    PanelFunctions functionScript;

    void Start()
    {
        functionScript = GetComponentInParent<PanelFunctions>();
    }

    public void connectMagnet(MagnetConnection newMagnet){
        connectedMagnets.Add(newMagnet);
        functionScript.onMagnetConnect?.Invoke();
    }

    public void disconnectMagnet(MagnetConnection theMagnet){
        connectedMagnets.Remove(theMagnet);
        functionScript.onMagnetDisconnect?.Invoke();
    }

    void Update(){
        if(updatePlatformAtRuntime){
            // With updatePlatformAtRuntime on, the magnet counts as a platform only while the
            // parent's z rotation is not exactly 0. For example, a parent turned 90 degrees sets
            // makePlatform to true.
            if(transform.parent.rotation.eulerAngles.z == 0){
                makePlatform = false;
            }else{
                makePlatform = true;
            }
        }
    }

    public void disconnectAllMagnets(){
        // Asks each connected magnet to disconnect, passing false, and then empties the list.
        foreach(MagnetConnection magnetLink in connectedMagnets){
            magnetLink.DisconnectMagnet(false);
        }
        connectedMagnets.Clear();

    }

    /// <summary>
    /// Removes the entry without firing onMagnetDisconnect, unlike disconnectMagnet.
    /// </summary>
    public void removeMagnetFromStack(MagnetConnection thisMagnet){
        connectedMagnets.Remove(thisMagnet);
    }

	private void OnDrawGizmosSelected() {
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.white;
        // Draws the two ends of the range at X positionRange.x and positionRange.y, both at Y
        // connectionPointDistance, in the panel's local space.
        Gizmos.DrawWireCube(new Vector2(positionRange.x,connectionPointDistance), Vector3.one);
        Gizmos.DrawWireCube(new Vector2(positionRange.y,connectionPointDistance), Vector3.one);
	}
}
