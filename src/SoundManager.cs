/*
 * Adds three AudioSources to its object in Awake and stores them in the public fields, replacing
 * anything set there before, so no method here works before Awake. The engine and background
 * sources get fixed clips from Resources; the effects source gets a clip only when PlaySound loads
 * one.
 */
using UnityEngine;

/// <summary>
/// Plays the engine, background and effect sounds; the clips are loaded from Resources "Sounds/".
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource vehicleEngineSoundSource, backgroundSoundSource, effectsSoundSource;

    void Awake()
    {
        vehicleEngineSoundSource = AddSource("VehicleEngine");
        backgroundSoundSource = AddSource("GamePlayBg");
        effectsSoundSource = gameObject.AddComponent<AudioSource>();
    }

    AudioSource AddSource(string clip)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = Resources.Load("Sounds/" + clip) as AudioClip;
        return source;
    }

    public void PlayVehicleSound()
    {
        vehicleEngineSoundSource.Play();
    }

    public void StopVehicleSound()
    {
        vehicleEngineSoundSource.Stop();
    }

    public void GamePlayBgSound()
    {
        backgroundSoundSource.Play();
    }

    public void StopLevelCompleteSound()
    {
        effectsSoundSource.Stop();
    }

    public void PlaySound(GameManager.SoundState sound)
    {
        // The enum value's name completes the path, so each SoundState member needs a clip of that
        // name under Sounds; if there is none, clip becomes null.
        effectsSoundSource.clip = Resources.Load("Sounds/" + sound) as AudioClip;
        effectsSoundSource.Play();
    }
}
