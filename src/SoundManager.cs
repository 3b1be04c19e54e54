/*
 * Plays a named effect on one shared AudioSource, passing loop, volume and pitch straight through.
 */
using UnityEngine;

public class SoundManager
{
    static AudioSource source = new AudioSource();

    public static void PlayFX(string name, bool loop = false, float volume = 1f, float pitch = 1f)
    {
        source.Play(name, loop, volume, pitch);
    }
}
