/*
 * Drives each job of the game end to end. A test starts a scene with Begin, feeds input through
 * Host or Engine.Click, and advances time with Engine.Run or Engine.Frame at 60 frames a second.
 * It then asserts on the active scene, found components, drawn labels, saved state and the
 * captured console. A scene change takes effect at the end of a frame, and the new scene's Start
 * runs in the next frame, so a test calls Engine.Frame after a change before pressing anything in
 * the new scene. Engine.Run rounds seconds to whole frames, so 0.3 s is 18 frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of the game, through the example's scenes and the stand-in's frames.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Find uses First, so this throws when the scene holds no Player.
    /// </summary>
    static Player Player => Find<Player>();

    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    /// <summary>
    /// Counts the power-ups now in the scene by their three tags; destroyed ones drop out once
    /// Engine removes them at the end of a frame.
    /// </summary>
    static int PowerUps => Tagged("DestroyAll").Length + Tagged("MoreTime").Length + Tagged("MaxSpeed").Length;

    /// <summary>Puts a copy of the prefab on the player and runs the frame of the hit.</summary>
    static void DropOnPlayer(GameObject prefab)
    {
        // The copy lands on the player's centre, so the circles overlap. The next Frame's physics
        // sees the new contact and sends OnCollisionEnter2D to both objects.
        Object.Instantiate(prefab, Player.transform.position, Quaternion.identity);
        Engine.Frame();
    }

    [Fact]
    public void SplashFadesThenOpensMain()
    {
        Begin("Splash");
        var image = Find<Image>();
        // 1.2 s is 72 frames; the alpha is rounded to two places before the exact comparison.
        Engine.Run(1.2f);
        Assert.Equal(("Splash", 0.7f), (Scene, (float)Math.Round(image.color.a, 2)));
        Engine.Run(0.4f);
        // image belongs to Splash, which has been removed; its fields stay readable, since removal
        // only marks the object destroyed.
        Assert.Equal(("Main", 0.4f), (Scene, image.color.a));
    }

    [Fact]
    public void MainShowsTapToPlayInTheDeviceLanguageBlinking()
    {
        // Only Begin runs under es-ES, so the assertion shows the text was chosen while the scene
        // started, not read again later.
        WithLanguage("es-ES", () => Begin("Main"));
        var text = Find<Text>();
        Assert.Equal("Toca para jugar", text.text);
        Engine.Run(0.9f);
        // Engine.Alpha multiplies the colour alpha by the cross-fade, so it shows the blink even
        // though color.a stays put.
        Assert.True(Engine.Alpha(text) < 0.2f);
        Engine.Run(0.3f);
        Assert.Equal(1f, Engine.Alpha(text), 2);
    }

    [Fact]
    public void MainDropsAPlanetEveryThreeSecondsForTenSeconds()
    {
        Begin("Main");
        // A local function, so each call queries again and planets removed in the meantime drop
        // out.
        Image[] Planets() => Object.FindObjectsOfType<Image>().Where(i => i.sprite.name.StartsWith("planet")).ToArray();
        var first = Assert.Single(Planets());
        Assert.InRange(first.transform.position.x, 360, 1080);
        Assert.Equal(2000, first.transform.position.y);
        Assert.Equal("Canvas", first.transform.parent.gameObject.tag);
        Engine.Run(9.5f);
        // A planet at 0, 3, 6 and 9 seconds makes four by 9.5 s.
        Assert.Equal(4, Planets().Length);
        Engine.Run(1);
        // Tested with == because the stub's operator counts a destroyed object as null;
        // Assert.Null would see a live reference.
        Assert.True(first == null);
        Assert.Equal(3, Planets().Length);
    }

    [Fact]
    public void SoundSwitchIsSavedAndOneMusicPlayerPlaysOnIntoCredits()
    {
        Begin("Main");
        var music = Find<AudioSource>();
        Host.Press("changeStateSound");
        Assert.True(Save.getStateSound());
        Assert.True(music.isPlaying);
        Assert.NotNull(Icon("soundOn"));
        Host.Press("startCredits");
        // This frame lets the Credits scripts start before goMain is pressed there.
        Engine.Frame();
        Assert.Equal("Credits", Scene);
        Host.Press("goMain");
        // 0.1 s is six frames, enough for Main's scripts to start.
        Engine.Run(0.1f);
        // Single fails if a second AudioSource appeared, and Same shows the one carried over is
        // the original.
        Assert.Same(music, Assert.Single(Object.FindObjectsOfType<AudioSource>()));
        Assert.True(music.isPlaying);
        Host.Press("changeStateSound");
        Assert.False(Save.getStateSound());
        Assert.False(music.isPlaying);
        Assert.NotNull(Icon("soundOff"));
    }

    [Fact]
    public void MainButtonsOpenTheirScenesTheLinkAndEscapeQuits()
    {
        // Begin is called for each button, because Engine.Start wipes the previous scene and its
        // pending load.
        foreach (var (button, scene) in new[] { ("startGame", "Play"), ("startSettings", "Settings"), ("startCredits", "Credits") })
        {
            Begin("Main");
            Host.Press(button);
            Assert.Equal(scene, Scene);
        }
        Begin("Main");
        Host.Press("openDorrira");
        Host.Escape();
        // These lines come from the stub's OpenURL and Quit, captured because the base constructor
        // redirected the console.
        Assert.Contains("[open url] https://dorrira.com/", output.ToString());
        Assert.Contains("[quit]", output.ToString());
    }

    [Fact]
    public void ScoreIsTheTimeSurvivedTimesAHundredDrawnTopRight()
    {
        Begin("Play");
        Engine.Run(1);
        var label = Assert.Single(Engine.labels);
        Assert.Equal("102", label.text);
        Assert.Equal((576f, 12f), (label.rect.x, label.rect.y));
    }

    [Fact]
    public void TapTurnsThePlayerAndHoldingPushesItUp()
    {
        Begin("Play");
        var body = Find<Rigidbody2D>();
        Engine.Run(1);
        // Records the direction of travel before the taps, since the first direction is not fixed
        // here.
        float side = Math.Sign(body.velocity.x);
        Host.Tap();
        Engine.Run(0.3f);
        float turning = body.velocity.x;
        Host.Tap();
        Host.Tap();
        Engine.Run(0.7f);
        Assert.Equal(-side, Math.Sign(body.velocity.x));
        // A quick tap back and forth leaves one push, 0.25 every 0.1 s, not two.
        Assert.InRange(side * (turning - body.velocity.x), 1.5f, 2f);
        Assert.True(body.velocity.y < -1.5f);
        Host.Hold(1);
        Assert.True(body.velocity.y > -1);
    }

    [Fact]
    public void PlanetsComeBelowThePlayerFasterWithScoreAndGoAfterFifteenSeconds()
    {
        Begin("Play");
        // Removing the player's collider keeps planets from ending the run. The Destroy is queued
        // and takes effect at the end of the next frame.
        Object.Destroy(Player.GetComponent<CircleCollider2D>());
        var first = Tagged("ObstacleTag");
        Assert.Equal(3, first.Length);
        Assert.All(first, p => Assert.True(p.transform.position.y < Player.transform.position.y));
        // 5.05 s is 303 frames.
        Engine.Run(5.05f);
        Assert.Equal(1, PowerUps);
        Assert.Equal(Player.transform.position.y - 3, Find<Camera>().transform.position.y);
        Assert.Contains(Object.FindObjectsOfType<LineRenderer>(), line => line.startColor.Equals(Color.white));
        // The run is now about 15.55 s long, past the fifteen seconds after which the first
        // planets go.
        Engine.Run(10.5f);
        Assert.All(first, p => Assert.True(p == null));
        Assert.True(Tagged("ObstacleTag").Length > 90);
        Assert.Equal(3, PowerUps);
    }

    [Fact]
    public void HittingAPlanetEndsTheGame()
    {
        // Vibration is switched on before the scene starts, so the hit prints the stub's vibrate
        // line.
        Save.setStateVibration(true);
        Begin("Play");
        Engine.Run(0.5f);
        DropOnPlayer(Player.planet1Small);
        Assert.True(Find<checkCollision>().collision);
        Assert.Equal("player-lost", Player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("[vibrate]", output.ToString());
        // Last and best are equal because the base constructor deleted all data, leaving no
        // earlier best.
        Assert.Equal((52, 52), (Save.getLastScore(), Save.getBestScore()));
        Engine.Run(0.2f);
        Assert.Equal("Retry", Scene);
    }

    [Fact]
    public void LeavingTheScreenEndsTheGame()
    {
        Begin("Play");
        Find<isVisible>().OnBecameInvisible();
        Engine.Run(0.25f);
        Assert.Equal("Retry", Scene);
    }

    [Fact]
    public void PowerUpsBreakThePlanetsAddTimeAndSlowThePlayer()
    {
        Begin("Play");
        Engine.Run(0.5f);
        // Collected before the drop so they can still be checked after being marked destroyed.
        var planets = Tagged("ObstacleTag");
        DropOnPlayer(Player.destroyAllInstance);
        Assert.All(planets, p => Assert.EndsWith("-destroy", p.GetComponent<SpriteRenderer>().sprite.name));
        Assert.All(planets, p => Assert.Null(p.GetComponent<CircleCollider2D>()));
        Assert.Equal(0, PowerUps);
        Engine.Run(0.5f);
        Assert.All(planets, p => Assert.True(p == null));

        // The first label drawn is taken as the score.
        int score = int.Parse(Engine.labels[0].text);
        DropOnPlayer(Player.moreTimeInstance);
        Assert.Equal(score + 502, int.Parse(Engine.labels[0].text));
        Assert.Contains(Engine.labels, label => label.text == "+500");

        var body = Find<Rigidbody2D>();
        DropOnPlayer(Player.slowSpeedInstance);
        Assert.Equal("player-red", Player.GetComponent<SpriteRenderer>().sprite.name);
        float fastest = 0;
        // Runs 120 frames, two seconds, and keeps the lowest vertical velocity; Frame runs after
        // each reading.
        for (int i = 0; i < 120; i++, Engine.Frame()) fastest = Math.Min(fastest, body.velocity.y);
        Assert.InRange(fastest, -1.76f, -1.5f);
        Assert.All(Object.FindObjectsOfType<LineRenderer>(), line => Assert.Equal(Color.red, line.startColor));
    }

    [Fact]
    public void BackButtonAndEscapeLeavePlayForMain()
    {
        Begin("Play");
        // Rect origin is top left on the 720 by 1200 screen, so this click is near the bottom
        // left. GUI.Button sees it only in the following Frame, before input is cleared.
        Engine.Click(50, 1100);
        Engine.Frame();
        Assert.Equal("Main", Scene);
        Begin("Play");
        Host.Escape();
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void RetryShowsTheScoresInTheDeviceLanguageAndItsButtons()
    {
        // Two scores in turn leave 1200 as the last and 1500 as the best.
        Save.setLastScore(1500);
        Save.setLastScore(1200);
        WithLanguage("es-ES", () => Begin("Retry"));
        Assert.Equal("Fin del juego", TextOf("GameOver"));
        Assert.Equal("Puntuación 1200", TextOf("Label_retry"));
        Assert.Equal("Mejor 1500", TextOf("Label_best"));
        Host.Press("restartScene");
        Assert.Equal("Play", Scene);
        Begin("Retry");
        Host.Press("goMain");
        Assert.Equal("Main", Scene);
        Begin("Retry");
        Host.Escape();
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void CreditsReturnToMainByEscapeOrItsButton()
    {
        Begin("Main");
        Host.Press("startCredits");
        Host.Escape();
        Assert.Equal("Main", Scene);
        // Lets Main's scripts start before the next press.
        Engine.Frame();
        Host.Press("startCredits");
        Engine.Frame();
        Host.Press("goMain");
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void SettingsSwitchVibrationAndReturnToMain()
    {
        Begin("Main");
        Host.Press("startSettings");
        Engine.Frame();
        // Off at first, because the base constructor deleted the saved settings.
        Assert.NotNull(Icon("vibrationOff"));
        Host.Press("changeStateVibration");
        Assert.True(Save.getStateVibration());
        Assert.NotNull(Icon("vibrationOn"));
        Host.Escape();
        Assert.Equal("Main", Scene);
        Engine.Frame();
        Host.Press("startSettings");
        Engine.Frame();
        Assert.NotNull(Icon("vibrationOn"));
        Host.Press("goMain");
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void ScoresAndSettingsOutliveARunUntilDeleted()
    {
        Save.setLastScore(700);
        Save.setStateSound(true);
        Save.setStateVibration(true);
        // Engine.Start empties PlayerPrefs' in-memory values, so this run starts from what the
        // file holds.
        Begin("Main");
        Assert.Equal((700, 700, true, true), (Save.getLastScore(), Save.getBestScore(), Save.getStateSound(), Save.getStateVibration()));
        Save.deleteAllData();
        Begin("Main");
        // After deleteAllData, every value reads as zero or false again.
        Assert.Equal((0, 0, false, false), (Save.getLastScore(), Save.getBestScore(), Save.getStateSound(), Save.getStateVibration()));
    }
}
