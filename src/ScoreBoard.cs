using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both players' round wins, saved in PlayerPrefs so they outlive the game scene's reload between
/// rounds, and shown on this object's Text.
/// </summary>
public class ScoreBoard : MonoBehaviour
{
    public int roundWinsForMatch = 3;

    int leftScore;
    int rightScore;
    bool leftWonRound = false;

    // Use this for initialization
    void Start()
    {
        leftScore = PlayerPrefs.GetInt("LeftPlayerScore");
        rightScore = PlayerPrefs.GetInt("RightPlayerScore");
        ShowScore();
    }

    public void SetRoundWinner(bool didLeftWin)
    {
        leftWonRound = didLeftWin;
    }

    /// <summary>
    /// True when this round's win brings its winner to roundWinsForMatch.
    /// </summary>
    public bool AmIAboutToQuit()
    {
        return (leftWonRound ? leftScore : rightScore) + 1 >= roundWinsForMatch;
    }

    public bool IfSo_DidLeftWin()
    {
        return leftWonRound;
    }

    /// <summary>
    /// Adds the round to its winner's saved score; at the match's end also saves LeftPlayerWon for the
    /// Ad scene.
    /// </summary>
    public bool SaveScoreAndShouldIQuit()
    {
        bool matchOver = AmIAboutToQuit();
        if (leftWonRound)
        {
            leftScore++;
        }
        else
        {
            rightScore++;
        }

        PlayerPrefs.SetInt("LeftPlayerScore", leftScore);
        PlayerPrefs.SetInt("RightPlayerScore", rightScore);
        ShowScore();

        if (matchOver)
        {
            PlayerPrefs.SetInt("LeftPlayerWon", leftWonRound ? 1 : 0);
        }
        return matchOver;
    }

    public void ResetSavedPlayerScore()
    {
        PlayerPrefs.SetInt("LeftPlayerScore", 0);
        PlayerPrefs.SetInt("RightPlayerScore", 0);
    }

    void ShowScore()
    {
        GetComponent<Text>().text = leftScore + " - " + rightScore;
    }
}
