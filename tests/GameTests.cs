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

    [Theory]
    [InlineData("Bonus1", -1, 0.4f)]
    [InlineData("Malus1", 1, 2.0f)]
    public void PickupChangesWeightAndDragOnce(string item, int score, float drag)
    {
        StartLevel(1);
        Program.Hit(item);
        Assert.Equal(score, Master.score);
        Assert.Equal(drag, Player.GetComponent<Rigidbody2D>().drag, 3);
        Assert.True(GameObject.Find("One shot audio").GetComponent<AudioSource>().isPlaying);
        Program.Hit(item);
        Assert.Equal(score, Master.score);
    }

    [Fact]
    public void ItemsScoreBandsPickTextAnimatorAndGameOver()
    {
        var bands = new (int, string, string)[]
        {
            (-1, "Weight : -1 kg. You look good !", "Anim/Player"),
            (0, "Weight : 0 kg. You look good !", "Anim/Player"),
            (1, "Weight : + 1 kg. You look good !", "Anim/Player"),
            (-2, "Weight : -2 kg. Be carrefull not being too thin (-4kg)", "Anim/ThinPlayer"),
            (-3, "Weight : -3 kg. Be carrefull not being too thin (-4kg)", "Anim/ThinPlayer"),
            (2, "Weight : + 2 kg. Be carrefull not being too fat (+4kg)", "Anim/FatPlayer"),
            (3, "Weight : + 3 kg. Be carrefull not being too fat (+4kg)", "Anim/FatPlayer"),
            (-4, "Weight : -4 kg. Too thin !", "Anim/ThinPlayer"),
            (4, "Weight : + 4 kg Too fat !", "Anim/FatPlayer"),
        };
        foreach (var (score, text, controller) in bands)
        {
            StartLevel(1);
            Master.score = score;
            GameObject.Find("Malus1").GetComponent<Malus>().ItemEnter2D(Player.GetComponent<Collider2D>());
            Assert.Equal(text, Score);
            Assert.Equal(controller, Player.GetComponent<Animator>().runtimeAnimatorController.name);
            Assert.Equal(score * score >= 16, Shown("GameOverMenu"));
            Assert.Equal(score * score >= 16 ? 0 : 1, Time.timeScale);
        }
    }

    [Theory]
    [InlineData("Bonus", -1, 0.6f, "Weight : -5 kg. Too thin ! ==> GAME OVER")]
    [InlineData("Malus", 1, 1.8f, "Weight : + 5 kg Too fat ! ==> GAME OVER")]
    public void PlayerItemsChangeWeightAndEndTheGameAtFive(string kind, int score, float drag, string gameOver)
    {
        StartLevel(2);
        Program.Hit(kind + 1);
        Assert.Equal(score, Master.score);
        Assert.Equal(drag, Player.GetComponent<Rigidbody2D>().drag, 3);
        Program.Hit(kind + 1);
        Assert.Equal(score, Master.score);
        Assert.False(Shown("GameOverMenu"));
        for (int i = 2; i <= 5; i++)
            Program.Hit(kind + i);
        Assert.Equal(gameOver, Score);
        Assert.True(Shown("GameOverMenu"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PlayerItemsFinishWinsAndGoesToTheMainMenu()
    {
        StartLevel(2);
        var text = GameObject.FindWithTag("Score").GetComponent<Text>();
        Program.Hit("Finish");
        Assert.Equal("You WIN !", text.text);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FinishPointOpensTheWinMenu()
    {
        StartLevel(1);
        Program.Hit("Finish");
        Assert.True(Shown("WinMenu"));
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TiltOrKeysWalkThePlayerWithItsSound(bool mobile)
    {
        StartLevel(1, mobile);
        var start = Player.transform.position;
        if (mobile)
            Input.acceleration = new Vector3(0.5f, 0.2f, 0);
        else
            Input.axes["Horizontal"] = 0.5f;
        for (int i = 0; i < 30; i++)
            Time.Frame();
        var anim = Player.GetComponent<Animator>();
        var sound = Player.GetComponent<AudioSource>();
        Assert.Equal(true, anim.parameters["is_walking"]);
        Assert.Equal(0.5f, anim.parameters["input_x"]);
        Assert.True(sound.isPlaying && sound.time > 0.5f);
        Assert.True(Player.transform.position.x > start.x);
        Input.acceleration = default;
        Input.axes.Clear();
        Time.Frame();
        Assert.Equal(false, anim.parameters["is_walking"]);
        Assert.False(sound.isPlaying);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void HeldTouchOrEscapePausesAndResumeGameReverses(bool mobile)
    {
        StartLevel(1, mobile);
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Input.axes["Horizontal"] = 0.5f;
        if (mobile)
            Input.touches = new[] { new Touch { phase = TouchPhase.Stationary } };
        else
            Input.released = KeyCode.Escape;
        Time.Frame();
        var ambient = Master.GetComponent<AudioSource>();
        Assert.True(Master.paused && Shown("PausedMenu") && !ambient.isPlaying);
        Assert.Equal(0, Time.timeScale);
        var held = Player.transform.position;
        Time.Frame();
        Assert.Equal(held, Player.transform.position);
        Input.touches = new Touch[0];
        Master.ResumeGame();
        Assert.False(Master.paused || Shown("PausedMenu"));
        Assert.True(ambient.isPlaying);
        Assert.Equal(1, Time.timeScale);
        Time.Frame();
        Assert.NotEqual(held, Player.transform.position);
    }
}
