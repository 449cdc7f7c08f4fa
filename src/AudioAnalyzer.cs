/*
 * Samples the AudioSource spectrum about once per frame, sums one band of bins into a single
 * level, and turns that level into wave settings on an AudioVisualizer, which redraws on its own
 * Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioAnalyzer : MonoBehaviour
{
    public AudioVisualizer audioVisualizer;
    public AudioSource audio;

    private float midValue;
    private float[] spectrum;

    void Start()
    {
        StartCoroutine(MyUpdate());
    }

    IEnumerator MyUpdate()
    {
        yield return new WaitForSeconds(0.1f);
        while (true)
        {
            spectrum = new float[1024];
            audio.GetSpectrumData(spectrum,0,FFTWindow.Rectangular);
            midValue = 0;
            // The 1024-element array yields 1024 bins, and indices 14 through 400 inclusive add up
            // 387 of them.
            for (int i=14; i<=400;i++)
            {
                midValue += spectrum[i];
            }
            MidPassFilter(midValue * 100f);
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    void MidPassFilter(float amplitude)
    {
        // The argument is already the band sum times 100, so waveAmp is the sum times 10000; the
        // clamp only removes negatives.
        audioVisualizer.waveAmp = Mathf.Clamp(100f * amplitude, 0, float.MaxValue);
        audioVisualizer.waveSpeed = 1000f;
        // Amplitude 0.5 gives frequency 2, and anything from 1 up is capped at 4.
        audioVisualizer.waveFrequency = Mathf.Clamp(4f * amplitude, 0.01f, 4);
    }
}
