/// <summary>
/// Upgrades the distance the rocket flies.
/// </summary>
public class RocketStatUpgradeDescription : StatUpgradeDescription
{
}
