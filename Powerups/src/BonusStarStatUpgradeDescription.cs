/// <summary>
/// Upgrades the duration of the fish frenzy.
/// </summary>
public class BonusStarStatUpgradeDescription : StatUpgradeDescription
{
}
