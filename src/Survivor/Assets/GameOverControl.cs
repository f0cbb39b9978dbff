/*
 * Shows the score saved under "score", frees and reveals the mouse cursor, and reloads the
 * Survivor scene when PlayAgain is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverControl : MonoBehaviour
{
    public Text totalScoreText;

    void Start()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        totalScoreText.text = "Total Score: " + PlayerPrefs.GetInt("score").ToString();
    }

    public void PlayAgain()
    {
        SceneManager.LoadScene("Survivor");
    }
}
