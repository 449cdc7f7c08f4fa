/// <summary>
/// Kind of NPC; each name is also the tag by which the AI finds its enemies.
/// </summary>
public enum NPCRace
{
    Civilian,
    Zombie
}
