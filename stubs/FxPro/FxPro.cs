// Stand-in for the FxPro camera post-effect (bloom, depth of field, chromatic aberration): holds its settings.
using System;
using UnityEngine;

/// <summary>Camera post-effect settings; nothing is drawn, so OnValidate has nothing to apply.</summary>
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
    }
}
