// Stand-in for MasterAudio (DarkTonic.MasterAudio): there is no sound device, so it logs what it plays.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f)
        {
            Debug.Log("MasterAudio: play " + sType);
        }

        public static void StartPlaylist(string name)
        {
            Debug.Log("MasterAudio: playlist " + name);
        }
    }
}
