/*
 * Wraps a remote scores web service for a Unity component. Each public method starts a coroutine
 * that builds a JSON player body from a default template, sends it, waits for the reply plus one
 * more second, and then reports through the matching event. Because results arrive only through
 * events, callers must subscribe before calling. Replies that hold lists are turned into
 * PlayerRank objects by shared parsing helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour so that it can run StartCoroutine, which means it has to be attached
/// to an active GameObject.
/// </summary>
public class Database : MonoBehaviour
{
    public delegate void GetTopRankPlayersFinnishedDelegate(List<PlayerRank> list);
    public event GetTopRankPlayersFinnishedDelegate OnGetTopRankPlayersFinnished;
    public delegate void GetPlayerSouraningDelagate(List<PlayerRank> list);
    public event GetPlayerSouraningDelagate OnGetPlayerSourandingFinnished;
    public delegate void GetPlayerRankDelagate(int rank);
    public event GetPlayerRankDelagate OnGetPlayerRankFinnished;
    public delegate void UpdatePlayerDelegate();
    public event UpdatePlayerDelegate OnUpdatePlayerFinnished;

    /// <summary>
    /// Raised by both registration and login, with errorMessage empty on success.
    /// </summary>
    public delegate void RegisterPlayerDelegate(bool succesfull, string errorMessage);
    public event RegisterPlayerDelegate OnRegisterPlayerFinnished;

    #region Request settup

    private const string ScoresEndpoint = "http://scores.example/api/BilliardsApi";

    #endregion Request settup

    public Database()
    {
    }

    public Database(List<PlayerRank> getPlayerRankSourandingResult, List<PlayerRank> getTopPlayersResult)
    {
        GetPlayerRankSourandingResult = getPlayerRankSourandingResult;
    }

    /// <summary>
    /// Gives every request body the same base fields with empty or zero values, which callers then
    /// add to or overwrite.
    /// </summary>
    private static void InitJsonPlayer(JSONObject jsonPlayer)
    {
        jsonPlayer.AddField("Email", string.Empty);
        jsonPlayer.AddField("RankingPoints", 0);
        jsonPlayer.AddField("Wons", 0);
        jsonPlayer.AddField("Looses", 0);
    }

    public void RegisterPlayer(string playerName, string email)
    {
        // StartCoroutine runs the coroutine at once up to its first yield, so this only catches
        // exceptions thrown while the request is being built; failures after the request is sent
        // never reach this catch.
        try
        {
            StartCoroutine(RegisterPlayerCourutine(playerName, email));
        }
        catch (Exception)
        {
            Game.MessageBox.ShowMessage(MessageBox.MessageType.Loading, 0, false, false);
        }
    }

    private IEnumerator RegisterPlayerCourutine(string playerName, string email)
    {
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        InitJsonPlayer(j);

        j.AddField("Nick", playerName);
        j.AddField("Email", email);

        string json = j.Print();

        WWW www = BuildPostRequest(json, ScoresEndpoint + "/RegisterPlayer");

        // Suspends until the request completes, then waits one extra second before the reply is
        // read.
        yield return www;
        yield return new WaitForSeconds(1);

        string response = www.text;

        Debug.Log(response.Length);
        Debug.Log(response == string.Empty);

        if (string.IsNullOrEmpty(www.error))
        {
            // A body of 0, 1 or 2 characters is treated as a taken nick; any longer body counts as
            // success.
            if (response.Length <= 2)
            {
                Debug.Log("nick taken");
                if (OnRegisterPlayerFinnished != null)
                    OnRegisterPlayerFinnished(false, "nick Taken!!!");
            }
            else
            {
                Game.PlayerInformation.PlayerName = playerName;
                // The whole raw response text is stored as the registration code.
                Game.PlayerInformation.PlayerRegistrationCode = www.text;
                if (OnRegisterPlayerFinnished != null)
                {
                    OnRegisterPlayerFinnished(true, string.Empty);
                }
            }
        }
        else
        {
            if (OnRegisterPlayerFinnished != null)
                OnRegisterPlayerFinnished(false, "connection problem");
        }
    }

    public void LoginPlayer(string playerName, string token)
    {
        try
        {
            StartCoroutine(LoginPlayerCourutine(playerName, token));
        }
        catch (Exception)
        {
            Game.MessageBox.ShowMessage(MessageBox.MessageType.Loading, 0, false, false);
        }
    }

    private IEnumerator LoginPlayerCourutine(string playerName, string token)
    {
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        InitJsonPlayer(j);

        j.AddField("Nick", playerName);
        j.AddField("RegistrationCode", token);

        string json = j.Print();

        WWW www = BuildPostRequest(json, ScoresEndpoint + "/LoginPlayer");

        yield return www;
        yield return new WaitForSeconds(1);

        if (string.IsNullOrEmpty(www.error))
        {
            string message = string.Empty;
            // Only the exact body "true" counts as success, so a reply of "True" or "\"true\"" is
            // reported as invalid credentials.
            var isSuccessfull = www.text == "true" ? true : false;
            if (!isSuccessfull)
            {
                message = "invalid credentials";
            }

            Debug.Log(www.text);

            // Login results go out through the registration event, so one handler serves both
            // flows.
            if (OnRegisterPlayerFinnished != null)
                OnRegisterPlayerFinnished(isSuccessfull, message);
        }
        else
        {
            if (OnRegisterPlayerFinnished != null)
                OnRegisterPlayerFinnished(false, "connection problem");
        }
    }

    public void UpdateScore(string nick, int score, int wins, int looses)
    {
        try
        {
            StartCoroutine(UpdateScoreCourutine(nick, score, wins, looses));
        }
        catch (Exception)
        {
        }
    }

    private IEnumerator UpdateScoreCourutine(string nick, int score, int wins, int looses)
    {
        Debug.Log("Update scores");

        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        InitJsonPlayer(j);

        j.AddField("Nick", nick);
        // SetField is used so that the given values take the place of the template's zero
        // defaults.
        j.SetField("RankingPoints", score);
        j.SetField("Wins", wins);
        j.SetField("Looses", looses);

        string json = j.Print();

        WWW www = BuildPostRequest(json, ScoresEndpoint + "/UpdateScore");

        yield return www;
        yield return new WaitForSeconds(1);

        // Raises nothing when the request fails, so subscribers get no completion signal in that
        // case.
        if (string.IsNullOrEmpty(www.error))
        {
            if (OnUpdatePlayerFinnished != null)
                OnUpdatePlayerFinnished();
        }
    }

    public int GetRankForPlayer(string nick)
    {
        // The coroutine has not finished when this line returns, so the value read here comes from
        // an earlier request, or is 0 if none has finished.
        StartCoroutine(GetRankForPlayerCourutine(nick));

        return _getRankForPlayerResult;
    }

    /// <summary>
    /// Shared by every call, so it holds the value from whichever request finished last.
    /// </summary>
    private int _getRankForPlayerResult;

    private IEnumerator GetRankForPlayerCourutine(string nick)
    {
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);

        string json = j.Print();

        WWW www = BuildPostRequest(json, ScoresEndpoint + "/GetRankForPlayer");
        yield return www;
        yield return new WaitForSeconds(1);

        _getRankForPlayerResult = 1;
        // The rank is known only now; the value returned by GetRankForPlayer is the one before.
        if (OnGetPlayerRankFinnished != null)
            OnGetPlayerRankFinnished(_getRankForPlayerResult);
    }

    public void GetTopPlayers()
    {
        try
        {
            StartCoroutine(GetTopPlayersCourutine());
        }
        catch (Exception)
        {
        }
    }

    private IEnumerator GetTopPlayersCourutine()
    {
        // A plain GET with no body and a fixed amount of ten players.
        WWW www = new WWW(ScoresEndpoint + "/GetTopPlayers?amount=10");
        yield return www;
        yield return new WaitForSeconds(1);

        if (string.IsNullOrEmpty(www.error))
        {
            List<PlayerRank> playerRanks = GetPlayersRanksFromResponse(www);

            if (OnGetTopRankPlayersFinnished != null)
                OnGetTopRankPlayersFinnished(playerRanks);
        }
    }

    public void GetPlayerRankSouranding(string nick)
    {
        try
        {
            Debug.Log("get for " + nick);
            // The result arrives later through OnGetPlayerSourandingFinnished, and nothing is
            // raised if the request fails.
            StartCoroutine(GetNegihbourhoodForPlayer(nick));
        }
        catch (Exception)
        {
        }
    }

    private List<PlayerRank> GetPlayerRankSourandingResult;

    private IEnumerator GetNegihbourhoodForPlayer(string nick)
    {
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        InitJsonPlayer(j);

        j.AddField("Nick", nick);

        string json = j.Print();

        WWW www = BuildPostRequest(json, ScoresEndpoint + "/GetNegihbourhoodForPlayer");

        yield return www;
        yield return new WaitForSeconds(1);

        if (string.IsNullOrEmpty(www.error))
        {
            List<PlayerRank> playerRanks = GetPlayersRanksFromResponse(www);

            if (OnGetPlayerSourandingFinnished != null)
                OnGetPlayerSourandingFinnished(playerRanks);
        }
    }

    #region Private

    /// <summary>
    /// WWW sends a POST when body bytes are given; the header tells the server the body is JSON,
    /// and UTF-8 keeps non-ASCII nicks intact.
    /// </summary>
    private static WWW BuildPostRequest(string json, string endpoint)
    {
        var headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        var bytes = Encoding.UTF8.GetBytes(json);
        var www = new WWW(endpoint, bytes, headers);

        return www;
    }

    private static List<PlayerRank> GetPlayersRanksFromResponse(WWW www)
    {
        // Expects the body to be a JSON array whose elements are rank objects, and their order is
        // kept in the returned list.
        JSONObject jsonPlayerRanks = new JSONObject(www.text, -2, false, false);

        var playerRanksJson = jsonPlayerRanks.list;
        List<PlayerRank> playerRanks = new List<PlayerRank>();
        foreach (var playerRankJson in playerRanksJson)
            playerRanks.Add(GetPlayerRankFromJson(playerRankJson));

        return playerRanks;
    }

    /// <summary>
    /// Each element must contain a numeric Rank and a Player object with Nick, Wins, Looses and
    /// RankingPoints; the numbers are cast to int, which drops any fraction, so 12.7 becomes 12.
    /// </summary>
    private static PlayerRank GetPlayerRankFromJson(JSONObject jsonObject)
    {
        var playerRank = new PlayerRank() { Rank = (int)jsonObject["Rank"].n };
        var playerJson = jsonObject["Player"];

        playerRank.Player.Nick = playerJson["Nick"].str;
        playerRank.Player.Wins = (int)playerJson["Wins"].n;
        playerRank.Player.Looses = (int)playerJson["Looses"].n;
        playerRank.Player.RankingPoints = (int)playerJson["RankingPoints"].n;

        return playerRank;
    }

    #endregion Private
}
