using UnityEngine;

// Knows what kind of level is running; transitionManager sets it as each level loads.
public class levelManager : MonoBehaviour
{
    public enum Type
    {
        Hub,
        Platformer
    }

    public Type currentLevelType;
    public levelInfo currentLevelInfo;
}
