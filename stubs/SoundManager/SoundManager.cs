// Stand-in for the sound manager asset (static SoundManager; its enums SoundDuckingSetting and
// SoundPocketType are in src/, so they arrive here as System.Enum). Plays nothing: prints what it would play and keeps the mute and
// volume state.
using System;
using UnityEngine;

public static class SoundManager
{
    static bool s_muted, s_sfxMuted, s_musicMuted;
    static float s_musicVolume = 1;

    static string Name(AudioClip clip) => clip == null ? "(none)" : clip.name;

    public static void PlaySFX(AudioClip clip, bool loop = false, float delay = 0, float volume = float.MaxValue,
        float pitch = float.MaxValue, Vector3 location = default, Action runOnEndFunction = null,
        Enum duckingSetting = null)
    {
        if (!s_muted && !s_sfxMuted) Debug.Output($"[sound] sfx {Name(clip)}{(loop ? " (loop)" : "")}");
    }

    public static void PlaySFX(GameObject source, AudioClip clip, bool loop = false, float delay = 0,
        float volume = float.MaxValue, float pitch = float.MaxValue, Action runOnEndFunction = null,
        Enum duckingSetting = null)
    {
        if (!s_muted && !s_sfxMuted) Debug.Output($"[sound] sfx {Name(clip)} on {source?.name}{(loop ? " (loop)" : "")}");
    }

    public static void StopSFXObject(GameObject source) { }

    public static void Play(AudioClip clip, bool loop)
    {
        if (!s_muted && !s_musicMuted) Debug.Output($"[sound] music {Name(clip)}");
    }

    public static void SetVolumeMusic(float volume) => s_musicVolume = volume;
    public static void Mute(bool muted) => s_muted = muted;
    public static bool IsMuted() => s_muted;
    public static void MuteSFX(bool muted) => s_sfxMuted = muted;
    public static void MuteMusic(bool muted) => s_musicMuted = muted;
}
