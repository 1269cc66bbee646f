/// <summary>
/// The owned state of one booster, separate from its sheet row: whether it is running now.
/// </summary>
public class BoosterItem
{
    public bool IsActive;

    public BoosterItem(bool isActive)
    {
        IsActive = isActive;
    }
}
