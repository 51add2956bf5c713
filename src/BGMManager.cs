using UnityEngine;

/// <summary>
/// The background music; masterVolume is its volume.
/// </summary>
public class BGMManager : MonoBehaviour
{
    public static BGMManager Instance;

    [SerializeField] private AudioSource bgmSource;

    public float masterVolume
    {
        get { return bgmSource.volume; }
        set { bgmSource.volume = value; }
    }

    void Awake()
    {
        Instance = this;
    }
}
