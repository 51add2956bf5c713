/*
 * Plays one-shot sound effects loaded by name from Resources "Sounds/" through its single
 * AudioSource; the static Instance set in Awake lets PlayButtonClick work without a reference.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects by name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    [SerializeField] private AudioSource sfxSource;

    void Awake()
    {
        Instance = this;
    }

    public void PlaySFX(string name)
    {
        sfxSource.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + name));
    }

    public static void PlayButtonClick()
    {
        Instance.PlaySFX("ui_button_click");
    }
}
