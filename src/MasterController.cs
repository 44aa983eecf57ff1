/*
 * Holds a level's weight score, picks the input and pause handlers for the platform once in Awake,
 * and owns the pause, win and game-over canvases and the ambient sound. Other scripts find it by
 * the MasterController tag, read its score and text, and call its movement delegate each frame.
 * Freezing and unfreezing go through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MasterController : MonoBehaviour
{
    public int score;
    public Text score_text;
    public bool paused;
    /// <summary>
    /// Awake adds exactly one handler, so invoking the delegate returns that handler's input
    /// vector.
    /// </summary>
    public delegate Vector2 PlayerMovement();
    public PlayerMovement playerMovement;
    public delegate void PauseGame();
    public PauseGame pauseGame;
    private Canvas pausedMenu;
    private Canvas winMenu;
    private Canvas gameOverMenu;
    private AudioSource ambiance_sound;
    
    void Awake()
    {
        // Time.timeScale survives scene loads, so a level reached after GameOver, YouWin or a
        // pause would otherwise start frozen.
        Time.timeScale = 1;

        // Enable delegates: the mobile handlers on a mobile platform, the PC handlers elsewhere.
        if (Application.isMobilePlatform)
        {
            playerMovement += PlayerMovementMobile;
            pauseGame += PauseGameMobile;
        }
        else
        {
            playerMovement += PlayerMovementPC;
            pauseGame += PauseGamePC;
        }
        
        paused = false;

        score = 0;
        // Each lookup is guarded, so a scene without that tag leaves the field null, and the
        // methods that use it need that object present.
        if (GameObject.FindWithTag("Score")) 
        {
            score_text = GameObject.FindWithTag("Score").GetComponent<Text>();
            score_text.text = "Weight : +/- " + score +" kg";
        }
        


        if (GameObject.FindWithTag("PausedMenu")) 
        {
            pausedMenu = GameObject.FindWithTag("PausedMenu").GetComponent<Canvas>();
            pausedMenu.enabled = false;
        }

        if (GameObject.FindWithTag("WinMenu")) 
        {
            winMenu = GameObject.FindWithTag("WinMenu").GetComponent<Canvas>();
            winMenu.enabled = false;
        }

        if (GameObject.FindWithTag("GameOverMenu")) 
        {
            gameOverMenu = GameObject.FindWithTag("GameOverMenu").GetComponent<Canvas>();
            gameOverMenu.enabled = false;
        }

        ambiance_sound = GetComponent<AudioSource>();
        ambiance_sound.Play();
        
    }

    // Update is called once per frame
    void Update()
    {
        //  pauseGame reference automatically PauseGameMobile or PauseGamePC ...
        pauseGame();
        
    }

    // Virtual joystick, keyboard or accelerometer
    Vector2 PlayerMovementPC()
    {
        return new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
    }

    void PauseGamePC()
    {
        // GetKeyUp fires once per release, and the paused check keeps a second Escape from pausing
        // again; unpausing goes only through ResumeGame.
        if (Input.GetKeyUp(KeyCode.Escape) && !paused)
        {
            paused = true;
            Time.timeScale = 0;
            pausedMenu.enabled = true;
            ambiance_sound.Pause(); 
        }
    }

    // Mobile
    Vector2 PlayerMovementMobile()
    {
        return new Vector2(Input.acceleration.x, Input.acceleration.y);
    }

    void PauseGameMobile()
    {
        if (Input.touchCount > 0)
        {
            // A touch held still counts as a pause request; this runs every frame even while
            // paused, since Update still runs at timeScale 0.
            if (Input.GetTouch(0).phase == TouchPhase.Stationary && !paused)
            {
                paused = true;
                Time.timeScale = 0;
                pausedMenu.enabled = true;
                ambiance_sound.Pause(); 
            }
        }
    }

    public void GameOver()
    {
        Time.timeScale = 0;
        gameOverMenu.enabled = true; 
    }
    public void YouWin()
    {
        Time.timeScale = 0;
        winMenu.enabled = true;
    }

    public void LoadScene(int level)
    {
        SceneManager.LoadScene(level);
    }

    public void NextLevel(bool lastLevel) 
    {
        // After the last level, play returns to scene 0 in the build order; otherwise the next
        // build index is loaded.
        if (lastLevel)
            SceneManager.LoadScene(0);
        else
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void ResumeGame()
    {
        paused = false;
        pausedMenu.enabled = false;
        Time.timeScale = 1.0f;
        ambiance_sound.Play();
    }    
}
