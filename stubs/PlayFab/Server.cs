// Stand-in for the game's PlayFab title (the server side): accounts, user data, statistics,
// leaderboards, friends, display names, title data and a daily report, kept as JSON in
// <Engine.DataDir>/playfab-server.json. The file is read at each call and written on each change,
// so accounts last from run to run. Errors carry PlayFab's messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;
using UnityEngine.StandIn;

namespace PlayFab.StandIn
{
    /// <summary>One player account as stored in the server file.</summary>
    public class Account
    {
        public string PlayFabId;
        public string Username;
        public string Email;
        /// <summary>As sent by the client (the game sends a hash).</summary>
        public string Password;
        public List<string> CustomIds = new List<string>();
        public string DisplayName;
        public DateTime Created;
        public uint DataVersion;
        public Dictionary<string, DataEntry> Data = new Dictionary<string, DataEntry>();
        public Dictionary<string, int> Statistics = new Dictionary<string, int>();
        /// <summary>PlayFab ids of this player's friends (one-way, as in PlayFab).</summary>
        public List<string> Friends = new List<string>();
    }

    public class DataEntry
    {
        public string Value;
        public string Permission = "Private";
        public DateTime LastUpdated;
    }

    /// <summary>The whole server file.</summary>
    public class Store
    {
        public List<Account> Players = new List<Account>();
        /// <summary>Title data set on the server (e.g. "Version"), over TitleData.json's values.</summary>
        public Dictionary<string, string> TitleData = new Dictionary<string, string>();

        public static string FilePath { get { return Path.Combine(Engine.DataDir, "playfab-server.json"); } }

        public static Store Load()
        {
            if (!File.Exists(FilePath)) return new Store();
            return JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) ?? new Store();
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
        }

        public Account ById(string id) { return Players.Find(p => p.PlayFabId == id); }
    }

    /// <summary>An error answered through the error callback.</summary>
    public class PlayFabFailure : Exception
    {
        public readonly PlayFabErrorCode Code;
        public readonly Dictionary<string, List<string>> Details;
        public PlayFabFailure(PlayFabErrorCode code, string message, Dictionary<string, List<string>> details = null) : base(message)
        { Code = code; Details = details; }
    }

    public static class Server
    {
        /// <summary>The player the client is signed in as (this process only), or null.</summary>
        public static string LoggedInId;

        public static void Logout() { LoggedInId = null; }

        /// <summary>Runs the call at the start of the next frame and answers through one of the callbacks.</summary>
        public static void Answer<T>(bool needsLogin, Func<T> work, Action<T> ok, Action<PlayFabError> err)
        {
            Engine.Post(() =>
            {
                T result;
                try
                {
                    if (needsLogin && LoggedInId == null)
                        throw new PlayFabFailure(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
                    result = work();
                }
                catch (PlayFabFailure f)
                {
                    if (err != null) err(new PlayFabError { Error = f.Code, ErrorMessage = f.Message, ErrorDetails = f.Details });
                    return;
                }
                if (ok != null) ok(result);
            });
        }

        static PlayFabFailure NotFound() { return new PlayFabFailure(PlayFabErrorCode.AccountNotFound, "User not found"); }

        static bool Same(string a, string b) { return !string.IsNullOrEmpty(a) && string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

        static Account Find(Store s, string id)
        {
            var a = s.ById(id);
            if (a == null) throw NotFound();
            return a;
        }

        static Account Me(Store s)
        {
            var a = s.ById(LoggedInId);
            if (a == null) throw new PlayFabFailure(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
            return a;
        }

        static Account NewAccount(Store s)
        {
            string id;
            do id = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant(); while (s.ById(id) != null);
            var a = new Account { PlayFabId = id, Created = DateTime.UtcNow };
            s.Players.Add(a);
            return a;
        }

        // ---- accounts ----

        public static LoginResult LoginWithCustomID(LoginWithCustomIDRequest r)
        {
            if (string.IsNullOrEmpty(r.CustomId)) throw new PlayFabFailure(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
            var s = Store.Load();
            var a = s.Players.Find(p => p.CustomIds.Contains(r.CustomId));
            bool created = false;
            if (a == null)
            {
                if (r.CreateAccount != true) throw NotFound();
                a = NewAccount(s);
                a.CustomIds.Add(r.CustomId);
                s.Save();
                created = true;
            }
            LoggedInId = a.PlayFabId;
            return new LoginResult { PlayFabId = a.PlayFabId, NewlyCreated = created };
        }

        public static LoginResult LoginWithEmailAddress(LoginWithEmailAddressRequest r)
        {
            var a = Store.Load().Players.Find(p => Same(p.Email, r.Email));
            return SignIn(a, r.Password);
        }

        public static LoginResult LoginWithPlayFab(LoginWithPlayFabRequest r)
        {
            var a = Store.Load().Players.Find(p => Same(p.Username, r.Username));
            return SignIn(a, r.Password);
        }

        static LoginResult SignIn(Account a, string password)
        {
            if (a == null) throw NotFound();
            if (a.Password != password) throw new PlayFabFailure(PlayFabErrorCode.InvalidUsernameOrPassword, "Invalid username or password");
            LoggedInId = a.PlayFabId;
            return new LoginResult { PlayFabId = a.PlayFabId, NewlyCreated = false };
        }

        public static RegisterPlayFabUserResult RegisterPlayFabUser(RegisterPlayFabUserRequest r)
        {
            // Checks only the minimum of 6; PlayFab also rejects passwords over 100 characters, as
            // the message says.
            if (string.IsNullOrEmpty(r.Password) || r.Password.Length < 6)
                throw new PlayFabFailure(PlayFabErrorCode.InvalidParams, "Invalid input parameters",
                    new Dictionary<string, List<string>> { { "Password", new List<string> { "Password must be between 6 and 100 characters." } } });
            // One of Username and Email is enough and RequireBothUsernameAndEmail is ignored;
            // PlayFab asks for both unless that flag is false, and also checks username length.
            if (string.IsNullOrEmpty(r.Username) && string.IsNullOrEmpty(r.Email))
                throw new PlayFabFailure(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
            var s = Store.Load();
            if (s.Players.Exists(p => Same(p.Username, r.Username)))
                throw new PlayFabFailure(PlayFabErrorCode.UsernameNotAvailable, "Username not available");
            if (s.Players.Exists(p => Same(p.Email, r.Email)))
                throw new PlayFabFailure(PlayFabErrorCode.EmailAddressNotAvailable, "Email address not available");
            if (s.Players.Exists(p => Same(p.DisplayName, r.DisplayName)))
                throw new PlayFabFailure(PlayFabErrorCode.NameNotAvailable, "Name not available");
            var a = NewAccount(s);
            a.Username = r.Username;
            a.Email = r.Email;
            a.Password = r.Password;
            a.DisplayName = string.IsNullOrEmpty(r.DisplayName) ? null : r.DisplayName;
            s.Save();
            LoggedInId = a.PlayFabId;
            return new RegisterPlayFabUserResult { PlayFabId = a.PlayFabId };
        }

        public static SendAccountRecoveryEmailResult SendAccountRecoveryEmail(SendAccountRecoveryEmailRequest r)
        {
            if (!Store.Load().Players.Exists(p => Same(p.Email, r.Email)))
                throw new PlayFabFailure(PlayFabErrorCode.InvalidEmailAddress, "Invalid email address");
            // Only logs; PlayFab sends the recovery mail.
            Engine.Log("[PlayFab stand-in] an account recovery mail would go to " + r.Email);
            return new SendAccountRecoveryEmailResult();
        }

        public static GetAccountInfoResult GetAccountInfo(GetAccountInfoRequest r)
        {
            var s = Store.Load();
            Find(s, r.PlayFabId ?? LoggedInId);
            return new GetAccountInfoResult();
        }

        public static UpdateUserTitleDisplayNameResult UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest r)
        {
            if (string.IsNullOrEmpty(r.DisplayName)) throw new PlayFabFailure(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
            var s = Store.Load();
            var me = Me(s);
            if (s.Players.Exists(p => p != me && Same(p.DisplayName, r.DisplayName)))
                throw new PlayFabFailure(PlayFabErrorCode.NameNotAvailable, "Name not available");
            me.DisplayName = r.DisplayName;
            s.Save();
            return new UpdateUserTitleDisplayNameResult { DisplayName = r.DisplayName };
        }

        // ---- user data ----

        public static GetUserDataResult GetUserData(GetUserDataRequest r)
        {
            var s = Store.Load();
            var a = r.PlayFabId == null ? Me(s) : Find(s, r.PlayFabId);
            var data = new Dictionary<string, UserDataRecord>();
            // Private entries are returned even for another player's id; PlayFab gives only Public
            // keys when PlayFabId is not the signed-in player.
            foreach (var pair in a.Data)
                if (r.Keys == null || r.Keys.Contains(pair.Key))
                    data[pair.Key] = new UserDataRecord
                    {
                        Value = pair.Value.Value,
                        LastUpdated = pair.Value.LastUpdated,
                        Permission = pair.Value.Permission == "Public" ? UserDataPermission.Public : UserDataPermission.Private
                    };
            return new GetUserDataResult { Data = data, DataVersion = a.DataVersion };
        }

        public static UpdateUserDataResult UpdateUserData(UpdateUserDataRequest r)
        {
            var s = Store.Load();
            var me = Me(s);
            if (r.Data != null)
                foreach (var pair in r.Data)
                {
                    if (pair.Value == null) { me.Data.Remove(pair.Key); continue; }
                    me.Data[pair.Key] = new DataEntry
                    {
                        Value = pair.Value,
                        Permission = (r.Permission ?? UserDataPermission.Private).ToString(),
                        LastUpdated = DateTime.UtcNow
                    };
                }
            me.DataVersion++;
            s.Save();
            return new UpdateUserDataResult { DataVersion = me.DataVersion };
        }

        /// <summary>Adds 1 to a player's user data value holding an int (missing counts as 0); used by CloudScript.</summary>
        public static int AddToDataValue(Account a, string key)
        {
            DataEntry e;
            int n = 0;
            if (a.Data.TryGetValue(key, out e)) int.TryParse(e.Value, out n);
            else a.Data[key] = e = new DataEntry { Permission = "Public" };
            n++;
            e.Value = n.ToString();
            e.LastUpdated = DateTime.UtcNow;
            a.DataVersion++;
            return n;
        }

        // ---- statistics and leaderboards ----

        public static UpdatePlayerStatisticsResult UpdatePlayerStatistics(UpdatePlayerStatisticsRequest r)
        {
            var s = Store.Load();
            var me = Me(s);
            if (r.Statistics != null)
                foreach (var u in r.Statistics) me.Statistics[u.StatisticName] = u.Value;
            s.Save();
            return new UpdatePlayerStatisticsResult();
        }

        static PlayerProfileModel Profile(Account a, PlayerProfileViewConstraints c)
        {
            var p = new PlayerProfileModel { PlayerId = a.PlayFabId };
            if (c != null && c.ShowDisplayName) p.DisplayName = a.DisplayName;
            if (c != null && c.ShowStatistics)
                p.Statistics = a.Statistics.Select(x => new StatisticModel { Name = x.Key, Value = x.Value }).ToList();
            return p;
        }

        /// <summary>Everyone with the statistic, highest first (ties in sign-up order).</summary>
        static List<Account> Ranked(Store s, string stat)
        {
            return s.Players.Where(p => p.Statistics.ContainsKey(stat)).OrderByDescending(p => p.Statistics[stat]).ToList();
        }

        static List<PlayerLeaderboardEntry> Entries(List<Account> ranked, string stat, int start, int count, PlayerProfileViewConstraints c)
        {
            var list = new List<PlayerLeaderboardEntry>();
            for (int i = Math.Max(0, start); i < ranked.Count && list.Count < count; i++)
            {
                var a = ranked[i];
                int value;
                a.Statistics.TryGetValue(stat, out value);
                list.Add(new PlayerLeaderboardEntry
                {
                    PlayFabId = a.PlayFabId, DisplayName = a.DisplayName, StatValue = value, Position = i,
                    Profile = Profile(a, c)
                });
            }
            return list;
        }

        public static GetLeaderboardResult GetLeaderboard(GetLeaderboardRequest r)
        {
            var s = Store.Load();
            return new GetLeaderboardResult
            {
                Leaderboard = Entries(Ranked(s, r.StatisticName), r.StatisticName, r.StartPosition, r.MaxResultsCount ?? 10, r.ProfileConstraints)
            };
        }

        /// <summary>Centred on the player; a player without the statistic is put last, with 0.</summary>
        public static GetLeaderboardAroundPlayerResult GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest r)
        {
            var s = Store.Load();
            var a = r.PlayFabId == null ? Me(s) : Find(s, r.PlayFabId);
            var ranked = Ranked(s, r.StatisticName);
            if (!ranked.Contains(a)) ranked.Add(a);
            int count = r.MaxResultsCount ?? 10;
            int start = Math.Max(0, Math.Min(ranked.IndexOf(a) - count / 2, ranked.Count - count));
            return new GetLeaderboardAroundPlayerResult
            {
                Leaderboard = Entries(ranked, r.StatisticName, start, count, r.ProfileConstraints)
            };
        }

        public static GetPlayerProfileResult GetPlayerProfile(GetPlayerProfileRequest r)
        {
            var s = Store.Load();
            var a = r.PlayFabId == null ? Me(s) : Find(s, r.PlayFabId);
            return new GetPlayerProfileResult { PlayerProfile = Profile(a, r.ProfileConstraints) };
        }

        // ---- friends ----

        public static GetFriendsListResult GetFriendsList(GetFriendsListRequest r)
        {
            var s = Store.Load();
            var me = Me(s);
            return new GetFriendsListResult
            {
                Friends = me.Friends.Select(id => s.ById(id)).Where(f => f != null)
                    .Select(f => new FriendInfo { FriendPlayFabId = f.PlayFabId, TitleDisplayName = f.DisplayName }).ToList()
            };
        }

        public static AddFriendResult AddFriend(AddFriendRequest r)
        {
            var s = Store.Load();
            var me = Me(s);
            Account f;
            if (r.FriendPlayFabId != null) f = s.ById(r.FriendPlayFabId);
            else if (r.FriendUsername != null) f = s.Players.Find(p => Same(p.Username, r.FriendUsername));
            else if (r.FriendEmail != null) f = s.Players.Find(p => Same(p.Email, r.FriendEmail));
            else f = s.Players.Find(p => Same(p.DisplayName, r.FriendTitleDisplayName));
            if (f == null) throw NotFound();
            if (me.Friends.Contains(f.PlayFabId)) throw new PlayFabFailure(PlayFabErrorCode.UsersAlreadyFriends, "Users are already friends");
            me.Friends.Add(f.PlayFabId);
            s.Save();
            return new AddFriendResult();
        }

        public static RemoveFriendResult RemoveFriend(RemoveFriendRequest r)
        {
            var s = Store.Load();
            var me = Me(s);
            me.Friends.Remove(r.FriendPlayFabId);
            s.Save();
            return new RemoveFriendResult();
        }

        // ---- title data ----

        static JObject titleData;

        /// <summary>stubs/PlayFab/TitleData.json, copied next to the program (PlayFab/TitleData.json).</summary>
        public static JObject TitleData
        {
            get
            {
                if (titleData == null)
                {
                    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlayFab", "TitleData.json");
                    if (!File.Exists(path))
                        path = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "PlayFab", "TitleData.json");
                    titleData = JObject.Parse(File.ReadAllText(path));
                }
                return titleData;
            }
        }

        /// <summary>The title data's string values (e.g. "Version"), the server file's over TitleData.json's; the tables are served by CloudScript.</summary>
        public static GetTitleDataResult GetTitleData(GetTitleDataRequest r)
        {
            var data = new Dictionary<string, string>();
            foreach (var p in TitleData.Properties())
                if (p.Value.Type == JTokenType.String) data[p.Name] = (string)p.Value;
            foreach (var p in Store.Load().TitleData) data[p.Key] = p.Value;
            return new GetTitleDataResult { Data = data };
        }

        // ---- server and admin ----

        public static ServerModels.GetPlayersInSegmentResult GetPlayersInSegment(ServerModels.GetPlayersInSegmentRequest r)
        {
            // SegmentId is ignored and every stored player counts; PlayFab returns only the
            // members of that segment.
            var players = Store.Load().Players.AsEnumerable();
            if (r.MaxBatchSize.HasValue) players = players.Take((int)r.MaxBatchSize.Value);
            return new ServerModels.GetPlayersInSegmentResult
            {
                PlayerProfiles = players.Select(p => new ServerModels.PlayerProfile { PlayerId = p.PlayFabId, DisplayName = p.DisplayName }).ToList()
            };
        }

        /// <summary>Writes a small CSV (date, number of players created that local day) and answers its path.</summary>
        public static AdminModels.GetDataReportResult GetDataReport(AdminModels.GetDataReportRequest r)
        {
            // Writes a local file and answers its path; PlayFab answers a download URL for its own
            // report of that name and day.
            var day = new DateTime(r.Year, r.Month, r.Day);
            int count = Store.Load().Players.Count(p => p.Created.ToLocalTime().Date == day);
            string dir = Path.Combine(Engine.DataDir, "playfab-reports");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, (r.ReportName ?? "report").Replace(' ', '-') + "-" + day.ToString("yyyy-MM-dd") + ".csv");
            File.WriteAllText(path, "Date,NewUsers\n" + day.ToString("yyyy-MM-dd") + "," + count + "\n");
            return new AdminModels.GetDataReportResult { DownloadUrl = path };
        }
    }
}
