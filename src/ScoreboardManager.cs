/*
 * Ranks four preset scores plus the player's score and lays out their text objects by rank. On
 * Space it fills the five-slot array, sorts it ascending, then positions each entry. The three
 * calls must run in that order, since each one works on what the previous one left in scores.
 */
using UnityEngine;

public class ScoreboardManager : MonoBehaviour
{
    /// <summary>
    /// Exactly five slots; PopulateScoreArray writes indices 0–4 on every call, reusing the same
    /// five ScoreData objects each time.
    /// </summary>
    public ScoreData[] scores = new ScoreData[5];
    public GameObject scoreText1;
    public GameObject scoreText2;
    public GameObject scoreText3;
    public GameObject scoreText4;
    public GameObject playerScoreText;

    public ScoreData scoreData1 = new ScoreData();
    public ScoreData scoreData2 = new ScoreData();
    public ScoreData scoreData3 = new ScoreData();
    public ScoreData scoreData4 = new ScoreData();
    public ScoreData playerScoreData = new ScoreData();

    public int score1, score2, score3, score4;
    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Passes a fixed value as the player's score for this key-driven run.
            PopulateScoreArray(500000);
            SortScoreData();
            DisplayScoreData();
        }
    }

    public void PopulateScoreArray(int playerScore)
    {
        scoreData1.score = score1;
        scoreData1.scoreText = scoreText1;
        scores[0] = scoreData1;

        scoreData2.score = score2;
        scoreData2.scoreText = scoreText2;
        scores[1] = scoreData2;

        scoreData3.score = score3;
        scoreData3.scoreText = scoreText3;
        scores[2] = scoreData3;

        scoreData4.score = score4;
        scoreData4.scoreText = scoreText4;
        scores[3] = scoreData4;

        playerScoreData.score = playerScore;
        playerScoreData.scoreText = playerScoreText;
        scores[4] = playerScoreData;
    }

    /// <summary>
    /// Insertion sort, ascending: each entry is shifted right past larger scores, and the strict
    /// &gt; keeps equal scores in their earlier order. Example: 300, 100, 200 becomes 100, 200,
    /// 300.
    /// </summary>
    public void SortScoreData()
    {
        for (int i = 0; i < scores.Length; i++)
        {
            ScoreData keyData = scores[i];
            int key = keyData.score;
            int j = i;
            while (j > 0 && scores[j - 1].score > key)
            {
                scores[j] = scores[j - 1];
                j--;
                
            }
            scores[j] = keyData;
            
        }
    }

    public void DisplayScoreData()
    {
        for (int i = 0; i < scores.Length; i++)
        {
            // A higher index sits higher on screen. Index 0 (the smallest score) is at y = -120
            // and index 4 at -120 + 4 × 55 = 100, so the best score is on top.
            scores[i].scoreText.GetComponent<RectTransform>().localPosition = new Vector3(0, -120 + i * 55, 0);
            Debug.Log("test");
        }
    }
}
