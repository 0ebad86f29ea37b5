/*
 * A sound effect as the sound list holds it.
 */
using UnityEngine;

public class SoundData
{
    public AudioClip Sound;
}
