/// <summary>
/// Balance data for one programme category, plus running totals of views and broadcasts.
/// </summary>
public class Category
{
    /// <summary>
    /// The order of this enum is not the order of the sprite or colour arrays in
    /// TelecastInfoController.
    /// </summary>
    public enum CategoryName { NEWS, Cooking, Cartoon, Sport, Music, GameShow, Commercials, nothing };

    /// <summary>
    /// Category Name
    /// </summary>
    public CategoryName CatName;

    /// <summary>
    /// Minimum views in this category
    /// </summary>
    public int BaseView;
    /// <summary>
    /// Max views in this category
    /// </summary>
    public int MaxView;
    /// <summary>
    /// Income will be set in a range of X% of MaxIncome
    /// </summary>
    public int MaxIncome;
    /// <summary>
    /// Fan will be based on reach and virality of a telecast
    /// </summary>
    public int MaxFan;
    /// <summary>
    /// Average views a category has to receive to be broadcasted succesfully
    /// </summary>
    public int AverageView;
    /// <summary>
    /// Calculate Base Cost of a telecast
    /// </summary>
    public int BaseCost;
    /// <summary>
    /// Max views in is category that a player can reach, going higher than this will have effects on this category's fan
    /// </summary>
    public int MaxTeleViewStudio;
    /// <summary>
    /// Player level needed to unlock this category.
    /// </summary>
    public int UnlockLevel;


    /// <summary>
    /// Total views in this category
    /// </summary>
    public int ViewSum;
    /// <summary>
    /// Total Broadcasted items
    /// </summary>
    public int BroadcastedNo;

    /// <summary>
    /// Set Category DataType
    /// </summary>
    /// <param name="catName">Category Name</param>
    /// <param name="baseView">Minimum views in this category</param>
    /// <param name="maxView">Max views in this category</param>
    /// <param name="maxIncome">Income will be set in a range of X% of MaxIncome</param>
    /// <param name="maxFan">Fan will be based on reach and virality of a telecast</param>
    /// <param name="averageView">Average views a category has to receive to be broadcasted succesfully</param>
    /// <param name="baseCost">Calculate Base Cost of a telecast</param>
    /// <param name="maxTeleViewStudio">Max views in is category that a player can reach, going higher than this will have effects on this category's fan</param>
    /// <param name="unlockLevel">Unlock level of this category</param>
    /// <param name="viewSum">Total views in this category</param> 
    /// <param name="broadcastedNo">Total Broadcasted items</param> 
    public Category(CategoryName catName, int baseView, int maxView, int maxIncome, int maxFan, int averageView, int baseCost, int maxTeleViewStudio, int unlockLevel, int viewSum, int broadcastedNo)
    {
        CatName = catName;
        BaseView = baseView;
        MaxView = maxView;
        MaxIncome = maxIncome;
        MaxFan = maxFan;
        AverageView = averageView;
        BaseCost = baseCost;
        MaxTeleViewStudio = maxTeleViewStudio;
        UnlockLevel = unlockLevel;
        ViewSum = viewSum;
        BroadcastedNo = broadcastedNo;
    }
}
