namespace NPC.Character.AI
{
    /// <summary>
    /// How an NPC meets an enemy: Apathetic and Normal flee, Aggressive chases and attacks.
    /// </summary>
    public enum AIType
    {
        Apathetic,
        Normal,
        Aggressive
    }

    /// <summary>
    /// What an NPC is doing now; the moving behaviours write Pursuit or Escape.
    /// </summary>
    public enum AIState
    {
        Idle,
        Pursuit,
        Escape,
        Attack
    }
}
