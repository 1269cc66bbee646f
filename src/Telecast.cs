/// <summary>
/// Holds one show's definition together with its broadcast and reward state. The constructor keeps
/// different fields depending on whether the given category is Commercials.
/// </summary>
public class Telecast
{
    public string TelecastName;
    public int TotalEpisodes;
    public int BroadcastedEpisodes;
    public int DroppedEpisodes;
    public float Stars;
    public Category category;
    public int StudioView;
    public int Length;
    public int Cost;
    public int StartHour;
    public int UniqueIndex;

    public int FinalView;
    public int CoinReward;
    public int FanReward;
    public int XPReward;
    public int FanEquipmentsPercentage;
    public AnimationAE UniqueAnimation;
    public bool Broadcasted = false;
    public bool HadComment = false;
    public bool IsCommentActivated = false;
    public bool ClaimedRewards = false;
    public bool BoostedClaims = false;

    public int requiredLevel;
    public Category.CategoryName requiredPreCategory;
    public bool CanGainCoinRewards = false;
    public Telecast(string name, int totalEpisodes, float stars, Category category, int studioView, int length, int cost, 
        int requiredLevel, Category.CategoryName requiredPreCategory, int coinReward, AnimationAE animationAEthis)
    {
        // Commercials use the shared DataHandler category object instead of the passed one and a
        // fixed Length of 1. They keep the given level, prerequisite and coin reward, while
        // studioView and cost are ignored and stay at their default 0.
        if (category.CatName == Category.CategoryName.Commercials)
        {
            TelecastName = name;
            TotalEpisodes = totalEpisodes;
            Stars = stars;
            this.category = DataHandler.Categories[Category.CategoryName.Commercials];
            this.Length = 1;
            Broadcasted = false;
            HadComment = false;

            this.requiredLevel = requiredLevel;
            this.requiredPreCategory = requiredPreCategory;
            CoinReward = coinReward;
            UniqueAnimation = animationAEthis;
        }
        else
        {
            TelecastName = name;
            TotalEpisodes = totalEpisodes;
            Stars = stars;
            this.category = category;
            StudioView = studioView;
            this.Length = length;
            Cost = cost;
            Broadcasted = false;
            HadComment = false;

            // Other categories ignore the passed requiredLevel, requiredPreCategory and coinReward
            // and always get level 1, NEWS and 0 coins.
            this.requiredLevel = 1;
            this.requiredPreCategory = Category.CategoryName.NEWS;
            CoinReward = 0;
            UniqueAnimation = animationAEthis;
        }
    }
}
