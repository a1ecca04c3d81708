/// <summary>
/// The star pickups, which the frenzy swaps.
/// </summary>
public class StarPickupDescription : GamePickupDescription
{
}
