using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the score and the lives, shows them in their Texts, and shows how the game ended.
/// </summary>
public class GameManager : MonoBehaviour
{
    //lives at the start of a game
    public int lives = 3;

    [Header("UI")]
    public Text scoreText;
    public Text livesText;

    [Header("End of the game")]
    public GameObject winObject;
    public GameObject loseObject;
    public GameObject gameOverObject;

    private int score;
    private int initialLives;

    void Awake()
    {
        initialLives = lives;
        ShowValues();
    }

    public void startGame()
    {
        score = 0;
        lives = initialLives;
        winObject.SetActive(false);
        loseObject.SetActive(false);
        gameOverObject.SetActive(false);
        ShowValues();
    }

    public void IncreaseScore(int value)
    {
        score += value;
        ShowValues();
    }

    public void DecreaseScore(int value)
    {
        score -= value;
        ShowValues();
    }

    public void IncreaseLives(int value)
    {
        lives += value;
        ShowValues();
    }

    public void DecreaseLives(int value)
    {
        lives -= value;
        ShowValues();

        //lives that run out end the game
        if (lives <= 0)
        {
            GameOver();
        }
    }

    public void Win()
    {
        winObject.SetActive(true);
    }

    public void Lose()
    {
        loseObject.SetActive(true);
    }

    public void GameOver()
    {
        gameOverObject.SetActive(true);
    }

    void ShowValues()
    {
        scoreText.text = score.ToString();
        livesText.text = lives.ToString();
    }
}
