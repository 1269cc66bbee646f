// Stand-in for the PlayFab client SDK (old Unity SDK shapes): the client, server and admin API
// entry points, settings and the error type. Every call is answered by the in-process server
// (Server.cs) at the start of the next frame, through the success or the error callback.
using System;
using System.Collections.Generic;
using System.Text;
using PlayFab.ClientModels;
using PlayFab.StandIn;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        /// <summary>Not checked by the stand-in.</summary>
        public static string TitleId;
    }

    public enum PlayFabErrorCode
    {
        InvalidParams,
        NotAuthenticated,
        AccountNotFound,
        InvalidUsernameOrPassword,
        InvalidEmailAddress,
        UsernameNotAvailable,
        EmailAddressNotAvailable,
        NameNotAvailable,
        UsersAlreadyFriends,
        CloudScriptNotFound
    }

    /// <summary>
    /// Has only the code, message and details; the SDK's error also carries the HTTP code and
    /// status.
    /// </summary>
    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;

        public string GenerateErrorReport()
        {
            var report = new StringBuilder(ErrorMessage);
            if (ErrorDetails != null)
                foreach (var pair in ErrorDetails)
                    foreach (var line in pair.Value)
                        report.Append("\n").Append(pair.Key).Append(": ").Append(line);
            return report.ToString();
        }
    }

    public static class PlayFabClientAPI
    {
        public static bool IsClientLoggedIn() { return Server.LoggedInId != null; }

        /// <summary>
        /// customData is ignored here and never reaches the callbacks, as it does for every call
        /// below; in the SDK it comes back on the result.
        /// </summary>
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(false, () => Server.LoginWithCustomID(request), resultCallback, errorCallback); }

        public static void LoginWithEmailAddress(LoginWithEmailAddressRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(false, () => Server.LoginWithEmailAddress(request), resultCallback, errorCallback); }

        public static void LoginWithPlayFab(LoginWithPlayFabRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(false, () => Server.LoginWithPlayFab(request), resultCallback, errorCallback); }

        public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(false, () => Server.RegisterPlayFabUser(request), resultCallback, errorCallback); }

        public static void SendAccountRecoveryEmail(SendAccountRecoveryEmailRequest request, Action<SendAccountRecoveryEmailResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(false, () => Server.SendAccountRecoveryEmail(request), resultCallback, errorCallback); }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.GetTitleData(request), resultCallback, errorCallback); }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.GetUserData(request), resultCallback, errorCallback); }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.UpdateUserData(request), resultCallback, errorCallback); }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.UpdatePlayerStatistics(request), resultCallback, errorCallback); }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.UpdateUserTitleDisplayName(request), resultCallback, errorCallback); }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.GetLeaderboard(request), resultCallback, errorCallback); }

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.GetLeaderboardAroundPlayer(request), resultCallback, errorCallback); }

        public static void GetPlayerProfile(GetPlayerProfileRequest request, Action<GetPlayerProfileResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.GetPlayerProfile(request), resultCallback, errorCallback); }

        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.GetFriendsList(request), resultCallback, errorCallback); }

        public static void AddFriend(AddFriendRequest request, Action<AddFriendResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.AddFriend(request), resultCallback, errorCallback); }

        public static void RemoveFriend(RemoveFriendRequest request, Action<RemoveFriendResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.RemoveFriend(request), resultCallback, errorCallback); }

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => Server.GetAccountInfo(request), resultCallback, errorCallback); }

        /// <summary>
        /// Answers the machine's own UTC clock; PlayFab gives its server's time.
        /// </summary>
        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => new GetTimeResult { Time = DateTime.UtcNow }, resultCallback, errorCallback); }

        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(true, () => CloudScript.Execute(request), resultCallback, errorCallback); }
    }

    /// <summary>Server API called from the client; the stand-in asks for no secret key.</summary>
    public static class PlayFabServerAPI
    {
        public static void GetPlayersInSegment(ServerModels.GetPlayersInSegmentRequest request, Action<ServerModels.GetPlayersInSegmentResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(false, () => Server.GetPlayersInSegment(request), resultCallback, errorCallback); }
    }

    /// <summary>Admin API called from the client; the stand-in asks for no secret key.</summary>
    public static class PlayFabAdminAPI
    {
        public static void GetDataReport(AdminModels.GetDataReportRequest request, Action<AdminModels.GetDataReportResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        { Server.Answer(false, () => Server.GetDataReport(request), resultCallback, errorCallback); }
    }
}
