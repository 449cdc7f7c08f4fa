// Stand-in for the FxPro camera post-effect (bloom, depth of field, chromatic aberration): holds its settings.
using System;
using UnityEngine;

/// <summary>Camera post-effect settings; OnValidate keeps them in range before they are applied.</summary>
public class FxPro : MonoBehaviour
{
    [Serializable]
    public class DOFSettings
    {
        public float FocalLengthMultiplier;
    }

    [Serializable]
    public class BloomSettings
    {
        public float BloomIntensity;
    }

    public DOFSettings DOFParams = new DOFSettings();
    public BloomSettings BloomParams = new BloomSettings();
    public float CloseTintStrength;
    public bool ChromaticAberration;

    public void OnValidate()
    {
        DOFParams.FocalLengthMultiplier = Mathf.Max(0f, DOFParams.FocalLengthMultiplier);
        BloomParams.BloomIntensity = Mathf.Max(0f, BloomParams.BloomIntensity);
        CloseTintStrength = Mathf.Clamp01(CloseTintStrength);
    }
}
