using UnityEngine;

// Sits on each scene's object tagged "Level Manager" and says what the level is.
public class levelInfo : MonoBehaviour
{
    public levelManager.Type levelType;
    public AudioClip levelBackgroundMusic;
}
