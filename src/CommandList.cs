/*
 * Defines the numeric ids of eight manager groups and, in one nested class per group, the string
 * codes of the commands that group accepts. Codes restart at "0" in every nested class, so a
 * command is only identified by the pair of manager id and command code.
 */
using UnityEngine;

public class CommandList
{
  public static int LoginManager = 0;
  public static int UserManager = 1;
  public static int CharacterManager = 2;
  public static int StageManager = 3;
  public static int TeamManager = 4;
  public static int FriendManager = 5;
  public static int SeasonManager = 6;
  public static int LeagueManager = 7;

  /// <summary>
  /// Command codes are strings, while the manager ids above are ints; each nested class lines up
  /// with the manager id of the same name.
  /// </summary>
  public class LoginManagerCommand
  {
    public static string CreateAccount = "0";
    public static string Login = "1";
  }

  public class UserManagerCommand
  {
    public static string RestoreEnergy = "0";
    public static string AddStorageSize = "1";
    public static string AddFriendSize = "2";
  }

  public class CharacterManagerCommand
  {
    public static string Sell = "0";
    public static string Feed = "1";
    public static string Upgrade = "2";
    public static string NormalGacha = "3";
    public static string RareGacha = "4";
  }

  public class StageManagerCommand
  {
    public static string GetList = "0";
    public static string Join = "1";
    public static string Win = "2";
  }

  public class TeamManagerCommand
  {
    public static string UpdateTeam = "0";
    public static string SwitchTeam = "1";
  }

  public class FriendManagerCommand
  {
    public static string GetRandomMember = "0";
    public static string AddFriendRequest = "1";
    public static string RemoveFriendRequest = "2";
    public static string AddFriend = "3";
    public static string RemoveFriend = "4";
    public static string GetFriendRequests = "5";
    public static string GetFriends = "6";
    public static string SearchFriend = "7";
  }

  public class SeasonManagerCommand
  {
    /// <summary>
    /// Season and League both have JoinBattle, SubmitResult and ClaimReward under different codes
    /// ("3" here, "1" under LeagueManagerCommand), so the right nested class must be picked.
    /// </summary>
    public static string Enroll = "0";
    public static string GetCurrentSeason = "1";
    public static string GetLastSeason = "2";
    public static string JoinBattle = "3";
    public static string SubmitResult = "4";
    public static string ClaimReward = "5";
  }

  public class LeagueManagerCommand
  {
    public static string GetCurrentLeague = "0";
    public static string JoinBattle = "1";
    public static string SubmitResult = "2";
    public static string ClaimReward = "3";
  }
}
