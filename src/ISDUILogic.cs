/// <summary>
/// A screen that SDUILogic tells when Player's values change.
/// </summary>
public interface ISDUILogic
{
    void UpdateUI(Player player);
}
