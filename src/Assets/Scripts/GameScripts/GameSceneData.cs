/*
 * Keeps an in-memory list of finished game results that every game scene shares, and turns it into
 * one line of text. GetInstance hands out the same static list that the games append to, and
 * ConvertToString reads from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

[UnityEngine.SerializeField]
public class GameSceneData
{
    public string gameName;
    public string totalTime;
    public int totalScore;
    public int totalError;
    public DateTime playedTime;

    private static List<GameSceneData> _singletonDataList = new List<GameSceneData>();
    

     public static List<GameSceneData> GetInstance()
     {
        return _singletonDataList;
     }

     public static string ConvertToString()
     {
        
            StringBuilder stb = new StringBuilder();

            stb.Append("[");
            // count starts at 1, so a comma follows every entry except the last. Two records give
            // "[{...},{...}]" and an empty list gives "[]"; the keys are in single quotes, and
            // gameName goes out under 'gameId'.
            var count = 1;
            foreach (GameSceneData gameData in _singletonDataList)
            {
                stb.Append("{").Append("'gameId' : '").Append(gameData.gameName).Append("'");
                stb.Append(",'totalTime' : '").Append(gameData.totalTime).Append("'");
                stb.Append(",'totalScore' : ").Append(gameData.totalScore);
                stb.Append(",'totalError' : ").Append(gameData.totalError);
                stb.Append(",'playedTime' : '").Append(gameData.playedTime).Append("'}");
                if (count < _singletonDataList.Count())
                {
                stb.Append(",");
                }
                count++;
            }
            stb.Append("]");
            return stb.ToString();
    }

}
