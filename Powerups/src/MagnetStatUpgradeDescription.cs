/// <summary>
/// Upgrades the duration of the fish magnet.
/// </summary>
public class MagnetStatUpgradeDescription : StatUpgradeDescription
{
}
