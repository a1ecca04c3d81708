/// <summary>
/// Upgrades the coins the giant gets for each obstacle it smashes.
/// </summary>
public class HitObstacleStatUpgradeDescription : StatUpgradeDescription
{
}
