using System.Collections.Generic;
using UnityEngine;

public class LeaderBoardManager
{
    /// <summary>
    /// Created on the first read of instance; every later read returns this same object, and the
    /// private constructor leaves no other way to make one.
    /// </summary>
    private static LeaderBoardManager s_Instance = null;

    private LeaderBoardManager()
    {

    }

    public static LeaderBoardManager instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = new LeaderBoardManager();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Both lists stay null until the matching GameCenterManager event fires after
    /// AchievementCreate has run on an iPhone player.
    /// </summary>
    List<GameCenterLeaderboard> m_leaderboards;
    List<GameCenterAchievementMetadata> m_achievementMetadata;

    public void Init()
    {
    }

    public bool IsUserLogIn()
    {
        // Always reports no signed-in user, whatever the platform.
        return false;
    }

    public void AchievementCreate()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameCenterBinding.retrieveAchievementMetadata();
            // Each call adds another pair of handlers, so calling twice makes every event assign
            // its field twice.
            GameCenterManager.categoriesLoaded += (List<GameCenterLeaderboard> leaderboards) => 
            {
                m_leaderboards = leaderboards;
            };
            
            GameCenterManager.achievementMetadataLoaded += (List<GameCenterAchievementMetadata> achievementMetadata) => 
            {
                m_achievementMetadata = achievementMetadata;
            };
        }
    }

    public void ShowAchievements()
    {
    }

    public void ShowLeaderBoard()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Opens the leaderboard on the all-time scope; other platforms do nothing.
            GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
        }
    }

    public void ReportScore(string strId , int iValue)
    {
    }

    public int GetHighScore(string strId)
    {
        // Returns 0 for any id.
        int iScore = 0;

        return iScore;
    }

    public void ReportAchievement(string strId, int iData)
    {
    }
}
