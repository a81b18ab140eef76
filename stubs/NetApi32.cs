// Stand-in for the Windows account store (netapi32's NetUserAdd and NetLocalGroupAddMembers), which
// these machines lack. Accounts and group members are kept in memory for the run; the answers are
// netapi's own codes. The server name is the domain field, empty for this machine.
using System;
using System.Collections.Generic;

public static class NetApi32
{
  public const int NERR_Success = 0;
  public const int NERR_BadUsername = 2202;
  public const int NERR_UserNotFound = 2221;
  public const int NERR_UserExists = 2224;
  public const int ERROR_MEMBER_IN_ALIAS = 1378;

  private static readonly HashSet<string> s_Accounts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
  private static readonly HashSet<string> s_Members = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

  public static int NetUserAdd(string aServerName, string aUserName, string aPassword)
  {
    if(String.IsNullOrEmpty(aUserName)) return NERR_BadUsername;
    if(!s_Accounts.Add(aServerName + "\\" + aUserName)) return NERR_UserExists;
    Console.WriteLine("NetUserAdd: account {0} created on {1}", aUserName, String.IsNullOrEmpty(aServerName) ? "this machine" : aServerName);
    return NERR_Success;
  }

  public static int NetLocalGroupAddMembers(string aServerName, string aGroupName, string aMemberName)
  {
    if(!s_Accounts.Contains(aServerName + "\\" + aMemberName)) return NERR_UserNotFound;
    if(!s_Members.Add(aServerName + "\\" + aGroupName + "\\" + aMemberName)) return ERROR_MEMBER_IN_ALIAS;
    Console.WriteLine("NetLocalGroupAddMembers: {0} added to group {1}", aMemberName, aGroupName);
    return NERR_Success;
  }
}
