/*
 * Shows the player's all-time high score for zoneID with group separators, refreshing on every
 * score change; the handler is removed in OnDestroy.
 */
using UnityEngine.UI;
using UnityEngine;

public class UserHighscores : MonoBehaviour
{
    public Text alltimeHighscore;
    public ZoneID zoneID;
   
    private void Start()
    {
        UpdateScores();
        Player.OnScoreChanged += UpdateScores;
    }

    private void OnDestroy()
    {
        Player.OnScoreChanged -= UpdateScores;
    }
   
    private void UpdateScores()
    {
        int highscore = Singleton<Player>.Instance.GetHighScore(zoneID, ScoreType.Alltime);
        alltimeHighscore.text = highscore.ToString("N0");
    }
}
