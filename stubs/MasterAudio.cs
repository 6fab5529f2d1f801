// Stand-in for MasterAudio, the sound library: each sound or bus fade is logged as it would play, and a playlist
// plays its clips in turn.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
    public static void PlaySoundAndForget(string sType, float volumePercentage, float pitch) =>
        Debug.Log($"sound {sType} volume {volumePercentage:0.##} pitch {pitch:0.##}");

    public static void FadeBusToVolume(string busName, float newVolume, float fadeTime) =>
        Debug.Log($"bus {busName} fades to {newVolume:0.##} in {fadeTime:0.##} s");
}

public class PlaylistController : MonoBehaviour
{
    public static readonly List<PlaylistController> Instances = new List<PlaylistController>();
    public AudioClip[] songs;
    int songIndex;

    public AudioClip CurrentPlaylistClip => songs[songIndex];

    void Awake() => Instances.Add(this);

    public void PlayNextSong()
    {
        songIndex = (songIndex + 1) % songs.Length;
        Debug.Log("song " + CurrentPlaylistClip.name);
    }
}
