// Stand-in for the PlayFab SDK's request, result and model classes (client, server and admin),
// with only the members the game's scripts set or read.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public enum UserDataPermission { Private, Public }

    public class LoginWithCustomIDRequest { public string TitleId; public string CustomId; public bool? CreateAccount; }
    public class LoginWithEmailAddressRequest { public string TitleId; public string Email; public string Password; }
    public class LoginWithPlayFabRequest { public string TitleId; public string Username; public string Password; }
    /// <summary>
    /// Only PlayFabId and NewlyCreated; PlayFab's LoginResult also carries SessionTicket and
    /// LastLoginTime.
    /// </summary>
    public class LoginResult { public string PlayFabId; public bool NewlyCreated; }

    public class RegisterPlayFabUserRequest
    {
        public string TitleId; public string Username; public string Email; public string Password;
        public string DisplayName; public bool? RequireBothUsernameAndEmail;
    }
    public class RegisterPlayFabUserResult { public string PlayFabId; }

    public class SendAccountRecoveryEmailRequest { public string Email; public string TitleId; }
    public class SendAccountRecoveryEmailResult { }

    /// <summary>
    /// Has no Keys; PlayFab's request can name the keys wanted.
    /// </summary>
    public class GetTitleDataRequest { }
    public class GetTitleDataResult { public Dictionary<string, string> Data; }

    public class GetUserDataRequest
    {
        public string PlayFabId;
        /// <summary>Null as in the SDK: null asks for every key.</summary>
        public List<string> Keys;
    }
    public class UserDataRecord { public string Value; public DateTime LastUpdated; public UserDataPermission? Permission; }
    public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; public uint DataVersion; }

    /// <summary>
    /// Has no KeysToRemove, which PlayFab's request has for deleting keys.
    /// </summary>
    public class UpdateUserDataRequest { public Dictionary<string, string> Data; public UserDataPermission? Permission; }
    public class UpdateUserDataResult { public uint DataVersion; }

    public class StatisticUpdate { public string StatisticName; public int Value; }
    public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
    public class UpdatePlayerStatisticsResult { }

    public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
    public class UpdateUserTitleDisplayNameResult { public string DisplayName; }

    public class PlayerProfileViewConstraints { public bool ShowDisplayName; public bool ShowStatistics; }
    public class StatisticModel { public string Name; public int Value; }
    public class PlayerProfileModel { public string PlayerId; public string DisplayName; public List<StatisticModel> Statistics; }
    public class PlayerLeaderboardEntry
    {
        public string PlayFabId; public string DisplayName; public int StatValue; public int Position;
        public PlayerProfileModel Profile;
    }

    public class GetLeaderboardRequest
    {
        public string StatisticName; public int StartPosition; public int? MaxResultsCount;
        public PlayerProfileViewConstraints ProfileConstraints;
    }
    public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }

    public class GetLeaderboardAroundPlayerRequest
    {
        public string StatisticName; public string PlayFabId; public int? MaxResultsCount;
        public PlayerProfileViewConstraints ProfileConstraints;
    }
    public class GetLeaderboardAroundPlayerResult { public List<PlayerLeaderboardEntry> Leaderboard; }

    public class GetPlayerProfileRequest { public string PlayFabId; public PlayerProfileViewConstraints ProfileConstraints; }
    public class GetPlayerProfileResult { public PlayerProfileModel PlayerProfile; }

    public class FriendInfo { public string FriendPlayFabId; public string TitleDisplayName; }
    public class GetFriendsListRequest { public bool? IncludeSteamFriends; public bool? IncludeFacebookFriends; }
    public class GetFriendsListResult { public List<FriendInfo> Friends; }

    public class AddFriendRequest { public string FriendPlayFabId; public string FriendUsername; public string FriendEmail; public string FriendTitleDisplayName; }
    public class AddFriendResult { }
    public class RemoveFriendRequest { public string FriendPlayFabId; }
    public class RemoveFriendResult { }

    public class GetAccountInfoRequest { public string PlayFabId; }
    /// <summary>
    /// Empty here; PlayFab's result carries AccountInfo with the player's account details.
    /// </summary>
    public class GetAccountInfoResult { }

    public class GetTimeRequest { }
    public class GetTimeResult { public DateTime Time; }

    public class ExecuteCloudScriptRequest { public string FunctionName; public object FunctionParameter; public bool? GeneratePlayStreamEvent; }
    public class ExecuteCloudScriptResult { public string FunctionName; public object FunctionResult; }
}

namespace PlayFab.ServerModels
{
    public class GetPlayersInSegmentRequest { public string SegmentId; public uint? MaxBatchSize; }
    public class PlayerProfile { public string PlayerId; public string DisplayName; }
    /// <summary>
    /// Holds only PlayerProfiles; PlayFab's result also carries ProfilesInSegment and a
    /// ContinuationToken for paging.
    /// </summary>
    public class GetPlayersInSegmentResult { public List<PlayerProfile> PlayerProfiles; }
}

namespace PlayFab.AdminModels
{
    public class GetDataReportRequest { public string ReportName; public int Year; public int Month; public int Day; }
    public class GetDataReportResult { public string DownloadUrl; }
}
