using UnityEngine;

/// <summary>
/// musics[0] is the normal music; the others are played during fights.
/// </summary>
public class Music_Sound : MonoBehaviour
{
    public AudioClip[] musics;

    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        ChangeMusic(0);
    }

    public void ChangeMusic(int index)
    {
        audioSource.clip = musics[index];
        audioSource.Play();
    }

    /// <summary>
    /// May be called twice in a row; the normal music is not restarted.
    /// </summary>
    public void ReturnMusic()
    {
        if (audioSource.clip != musics[0])
        {
            ChangeMusic(0);
        }
    }
}
