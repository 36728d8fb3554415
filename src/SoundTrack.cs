using UnityEngine;

public class SoundTrack : MonoBehaviour {

    public AudioClip[] soundtrackClips;
    public AudioSource audioSource;
    public float slowRepeatRate = 5f; // Represents the time between calls in seconds.

    // Use this for initialization
    void Start () 
    {
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
        audioSource.loop = false;
        InvokeRepeating("CheckIsPlaying", slowRepeatRate, slowRepeatRate);
    }

    void PlayRandomClip()
    {
        var r = Random.Range(0, soundtrackClips.Length);
        audioSource.clip = soundtrackClips[r];
        audioSource.Play();
    }

    void CheckIsPlaying()
    {
        if (!audioSource.isPlaying)
        {
            PlayRandomClip();
        }
    }

    // Update is called once per frame
    void Update () 
	{
	
	}
}
