using UnityEngine;

/// <summary>
/// The game scene's UI: shows or hides the game over panel.
/// </summary>
public class UiManagerGame : MonoBehaviour
{
    public static UiManagerGame Instance;
    public GameObject gameOverPanel;

    private void Awake()
    {
        Instance = this;
    }

    public void ToggleGameOver(bool value)
    {
        gameOverPanel.SetActive(value);
    }
}
