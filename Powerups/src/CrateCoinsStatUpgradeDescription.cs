/// <summary>
/// Upgrades the coins a fish crate pays.
/// </summary>
public class CrateCoinsStatUpgradeDescription : StatUpgradeDescription
{
}
