/*
 * Plays the looping spinner sound, adjusts its volume and pitch, and plays the button click;
 * others reach it through Instance, which is set only when Awake runs.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public AudioSource SpinnerSound;
    [SerializeField] private AudioSource _buttonSound;

    private void Awake()
    {
        Instance = this;
    }

    public void PlaySpinSound()
    {
        SpinnerSound.loop = true;
        SpinnerSound.Play();
    }

    public void UpdateSpinnerSound(float volume, float pitch)
    {
        SpinnerSound.volume = volume;
        SpinnerSound.pitch = pitch;
    }

    public void SoundButtonClick()
    {
        _buttonSound.Play();
    }
}
