/*
 * Scene-wide singleton that raises static win and loss events; player, camera, pusher and particle
 * scripts subscribe to them. isGameEnded makes the first outcome final, so after either event
 * fires, neither fires again until the scene reloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStateMng : MonoBehaviour
{
    public static GameStateMng instance;
    public delegate void PlayerWon();
    public static event PlayerWon OnWin;

    public delegate void PlayerLost();
    public static event PlayerLost OnLoose;
    public bool isGameEnded;

    private void Awake()
    {
        // Keeps the first instance; any later copy destroys its whole GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;
    }

    public void WonTheGame()
    {
        // With no subscribers the call does nothing and leaves isGameEnded unset.
        if (OnWin != null&&!isGameEnded)
        {
            isGameEnded = true;
            OnWin();
        }
    }

    public void LooseTheGame()
    {
        if (OnLoose != null&&!isGameEnded)
        {
            isGameEnded = true;
            OnLoose();
        }

    }

    public void RestartGame()
    {
        SceneManager.LoadScene(0);
    }
}
