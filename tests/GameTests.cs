using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Plays the example's scenes through the scripts. The engine's state is static, so the tests stay
/// in this one class, which xunit runs one test at a time.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        Input.acceleration = default;
        Input.touches = new Touch[0];
        Input.axes.Clear();
    }

    static MasterController Master => GameObject.FindWithTag("MasterController").GetComponent<MasterController>();
    static GameObject Player => GameObject.FindWithTag("Player");
    static string Score => GameObject.FindWithTag("Score").GetComponent<Text>().text;
    static bool Shown(string menu) => GameObject.FindWithTag(menu).GetComponent<Canvas>().enabled;

    static void StartLevel(int level, bool mobile = true)
    {
        Program.Boot(mobile);
        Master.LoadScene(level);
        Time.Frame();
    }

    [Fact]
    public void StartingALevelResetsScoreMenusSoundAndPlayer()
    {
        Time.timeScale = 0;
        StartLevel(1);
        Assert.Equal("Weight : +/- 0 kg", Score);
        Assert.False(Shown("PausedMenu") || Shown("WinMenu") || Shown("GameOverMenu"));
        Assert.True(Master.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(GameObject.Find("Spawn").transform.position, Player.transform.position);
        Assert.Equal(0.01f, Player.GetComponent<Rigidbody2D>().mass);
        Assert.Equal(1.2f, Player.GetComponent<Rigidbody2D>().drag);
        Assert.Equal("Anim/Player", Player.GetComponent<Animator>().runtimeAnimatorController.name);
    }

    [Fact]
    public void MenuButtonsLoadScenesGoToTheNextLevelAndQuit()
    {
        Program.Boot(true);
        Master.LoadScene(2);
        Assert.Equal("Level 2", SceneManager.GetActiveScene().name);
        Master.LoadScene(1);
        Master.NextLevel(false);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Master.NextLevel(true);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Master.QuitGame();
        Assert.True(Application.quit);
    }
}
