// Stand-in for the Mecanim locomotion helper: drives a character's animator from a speed and a turn angle.
using UnityEngine;

/// <summary>Feeds the animator's Speed and Direction (turn angle in degrees) parameters, damped over time.</summary>
public class Locomotion
{
    private const float SpeedDampTime = 0.1f;
    private const float DirectionDampTime = 0.25f;
    private readonly Animator animator;

    public Locomotion(Animator animator)
    {
        this.animator = animator;
    }

    public void Do(float speed, float angleDeg)
    {
        animator.SetFloat("Speed", speed, SpeedDampTime, Time.deltaTime);
        animator.SetFloat("Direction", angleDeg, DirectionDampTime, Time.deltaTime);
    }
}
