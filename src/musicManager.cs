using UnityEngine;
using DG.Tweening;

public class musicManager : MonoBehaviour
{
    [SerializeField] private AudioSource myAudioPlayer;
    [SerializeField] private float fadeOutDuration;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void fadeOutSong()
    {
        // Only the volume tweens to 0; the clip keeps playing.
        myAudioPlayer.DOFade(0f, fadeOutDuration);
    }

    public void loadNewSong(AudioClip nextSong)
    {
        myAudioPlayer.clip = nextSong;
        // A fade still running is stopped, and the volume reset because a previous fade leaves it at 0.
        myAudioPlayer.DOKill();
        myAudioPlayer.volume = 1f;
        myAudioPlayer.Play();
    }
}
