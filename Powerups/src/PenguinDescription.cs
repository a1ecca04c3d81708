/// <summary>
/// A penguin the player can run as.
/// </summary>
public class PenguinDescription : Description
{
}
