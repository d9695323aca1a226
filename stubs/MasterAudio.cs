// Stand-in for MasterAudio (DarkTonic.MasterAudio): there is no sound device, so it logs what it plays.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static void PlaySound(string name, float volume = 1f, float pitch = 1f, float delay = 0f)
        {
            Debug.Log("MasterAudio: play " + name);
        }

        public static void StartPlaylist(string name)
        {
            Debug.Log("MasterAudio: playlist " + name);
        }
    }
}
