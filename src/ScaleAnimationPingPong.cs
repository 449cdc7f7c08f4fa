using UnityEngine;

/// <summary>
/// Pulses scale within 0.8..1.2 from time alone, independent of any start state.
/// </summary>
public class ScaleAnimationPingPong : MonoBehaviour
{
    private float _scale;
    private float _startScale = 0.8f;
    private float _speed = 1f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Sin result in -1..1 becomes 0..2, times 0.2 gives 0..0.4 added to the 0.8 base.
        _scale = (Mathf.Sin(Mathf.PingPong((Time.time + 1) / 5, (Time.time + 1) * Mathf.PI)) + 1f) * 0.2f;
        transform.localScale = Vector3.one * (_startScale + _scale);
    }
}
