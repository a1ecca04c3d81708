/// <summary>
/// A kind of pickup placed on the track.
/// </summary>
public class GamePickupDescription : Description
{
}
