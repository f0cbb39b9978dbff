/*
 * Spawns a zombie prefab every 5 seconds at a random spot and shows the kill count each frame.
 * GameOver saves that count to PlayerPrefs under "score" before loading the GameOver scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour
{
    public GameObject zombie;
    public Text scoreText;

    private int scoreValue;
    private float zombieSpawnPeriod = 5.0f;
    private float timer;
    private void Start()
    {
        timer = zombieSpawnPeriod;
    }
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer < 0.0f)
        {
            // X is drawn from 430–588 and z from 570–630, with the spawn height fixed at 30.
            Instantiate(zombie, new Vector3(Random.Range(430f, 588f), 30, Random.Range(570f, 630f)), Quaternion.identity);
            timer = zombieSpawnPeriod;
        }
        scoreText.text = "Total Number of Zombies Killed: " + scoreValue.ToString();
    }

    public void GameOver()
    {
        PlayerPrefs.SetInt("score", scoreValue);
        SceneManager.LoadScene("GameOver");
    }

    public int GetScoreValue()
    {
        return scoreValue;
    }

    public void SetScoreValue(int newScoreValue)
    {
        scoreValue = newScoreValue;
    }
}
