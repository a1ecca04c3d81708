/// <summary>
/// Upgrades the duration of the giant.
/// </summary>
public class InvincibilityStatUpgradeDescription : StatUpgradeDescription
{
}
