/*
 * Records the default microphone into a looping 10-second clip at 44100 Hz and plays it through
 * the AudioSource. Each frame it publishes vol as the mean absolute value of the latest 256 output
 * samples times 100, which ballonFoo_blow reads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
 public class ballonFoo_getVol :MonoBehaviour
{
        public float vol;
        IEnumerator Start()
        {
            GetComponent<AudioSource>().clip = Microphone.Start(null, true, 10, 44100);
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().mute = false;
            // Waits a frame at a time until the microphone has written its first sample.
            while (!(Microphone.GetPosition(string.Empty) > 0)) yield return null;
            GetComponent<AudioSource>().Play();
        }
        void Update()
        {
            // A mean amplitude of 0.25 gives a vol of 25, which is above the balloon's growth
            // threshold of 20.
            vol = GetAveragedVolume() * 100;
        }

        float GetAveragedVolume()
        {
            float[] data = new float[256];
            float a = 0;
            GetComponent<AudioSource>().GetOutputData(data, 0);
            foreach (float s in data)
            {
                a += Mathf.Abs(s);
            }
            return a / data.Length;
        }

}
