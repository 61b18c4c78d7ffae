/*
 * Pairs a score with the UI object that displays it.
 */
using UnityEngine;

public class ScoreData
{
    public int score;
    public GameObject scoreText;
}
