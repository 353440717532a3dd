using UnityEngine;

public class MusicPlayer : MonoBehaviour {

    private int id;
    public AudioClip[] clips;
    public AudioSource aSource;
    // Use this for initialization
    void Awake()
    {
        // Keeps the music playing across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update () {
        if(!aSource.isPlaying)
        {
            aSource.clip = clips[id];
            // Plays clips in order and wraps to the first after the last; clips must not be empty.
            id = (id + 1) % clips.Length;
            aSource.Play();
        }
	}
}
