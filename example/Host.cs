// The engine host's part, which Unity does for a real build: the six scenes built in code, with only
// what the scripts look up, and the touches and button presses that a player gives.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the objects each of six scenes needs and simulates player input. Each scene name is
/// registered with Engine alongside a builder that creates GameObjects and fills the scene scripts'
/// public fields with named art objects and prefabs. The twelve planet fields are filled through
/// reflection by Planets and Field. Tap, Hold, Escape and Press feed touches, keys or method calls
/// to Engine and advance frames so the scripts react.
/// </summary>
public static class Host
{
    /// <summary>
    /// The index of each entry sets the planet radius in Planets: Small 0.05, Normal 0.1, Big 0.15.
    /// The lower-cased entry becomes part of the sprite name.
    /// </summary>
    static readonly string[] Sizes = { "Small", "Normal", "Big" };

    public static void RegisterScenes()
    {
        Engine.AddScene("Splash", () =>
        {
            var background = Ui("background", "Untagged", "white");
            Script<SplashScreen>().backgrountToAlpha = background;
        });
        Engine.AddScene("Main", () =>
        {
            // The AudioSource goes on the same object before MusicManager is added, so it is
            // already there when that component arrives.
            var music = new GameObject("music");
            music.AddComponent<AudioSource>();
            music.AddComponent<MusicManager>();
            Ui("canvas", "Canvas");
            var main = Script<MainScene>();
            main.tapToPlayText = Ui("tapToPlay", "TapText").AddComponent<Text>();
            // The sound button starts out showing the soundOff sprite.
            main.soundObject = Ui("sound", "Untagged", "soundOff");
            main.soundOn = Art<Sprite>("soundOn");
            main.soundOff = Art<Sprite>("soundOff");
            // In this scene the planets are UI images with a RectTransform, and the radius is
            // ignored.
            Planets(main, (name, radius) =>
            {
                var planet = Engine.Prefab(name);
                planet.AddComponent<RectTransform>();
                planet.AddComponent<Image>().sprite = Art<Sprite>(name);
                return planet;
            });
        });
        Engine.AddScene("Play", () =>
        {
            var body = new GameObject("player");
            body.AddComponent<Rigidbody2D>().gravityScale = 0.3f;
            body.AddComponent<CircleCollider2D>().radius = 0.1f;
            body.AddComponent<SpriteRenderer>().sprite = Art<Sprite>("player");
            body.AddComponent<isVisible>();
            body.AddComponent<checkCollision>();
            var player = body.AddComponent<Player>();
            var camera = new GameObject("camera");
            // The camera sits 3 units below the origin and at z = -10, behind the 2D plane.
            camera.transform.position = new Vector3(0, -3, -10);
            camera.AddComponent<Camera>().orthographicSize = 5;
            camera.AddComponent<CameraFollow>().target = body;
            Planets(player, (name, radius) =>
            {
                // For example, "planet2-big" maps to field "planet2BigDestroy", which gets sprite
                // "planet2-big-destroy". GetField returns null for a missing field, so SetValue
                // would throw.
                typeof(Player).GetField(Field(name) + "Destroy").SetValue(player, Art<Sprite>(name + "-destroy"));
                // Obstacles get a collider radius that grows with planet size.
                return Solid(name, Constants.OBSTACLE_TAG, radius);
            });
            player.destroyAllInstance = Solid("destroyAll", Constants.DESTROY_ALL_TAG, 0.4f);
            player.moreTimeInstance = Solid("moreTime", Constants.MORE_TIME_TAG, 0.4f);
            player.slowSpeedInstance = Solid("maxSpeed", Constants.MAX_SPEED_TAG, 0.4f);
            player.font = Art<Font>("font");
            player.backButtonTexture = Art<Texture>("back");
            player.shaderFollower = Art<Shader>("trail");
            player.lostGamePlayer = Art<Sprite>("player-lost");
            player.playerRed = Art<Sprite>("player-red");
            player.playerDestroyRed = Art<Sprite>("player-red-lost");
        });
        Engine.AddScene("Retry", () =>
        {
            // Each Text object is tagged with its own name.
            foreach (var tag in new[] { "GameOver", "Label_retry", "Label_best" }) Ui(tag, tag).AddComponent<Text>();
            Script<RetryScene>();
        });
        Engine.AddScene("Credits", () => Script<CreditsScene>());
        Engine.AddScene("Settings", () =>
        {
            var settings = Script<SettingsScene>();
            settings.vibrationObject = Ui("vibration", "Untagged", "vibrationOff");
            settings.vibrationOn = Art<Sprite>("vibrationOn");
            settings.vibrationOff = Art<Sprite>("vibrationOff");
        });
    }

    /// <summary>A touch that begins, then ends the next frame.</summary>
    public static void Tap() => Hold(0);

    /// <summary>A touch that begins, stays still for the given seconds, then ends.</summary>
    public static void Hold(float seconds)
    {
        Engine.Touch(TouchPhase.Began);
        Engine.Frame();
        // The number of stationary frames is seconds times FramesPerSecond, rounded. At 60 fps,
        // 0.5 s gives 30. Tap passes 0, so only the Began frame and the Ended frame run.
        for (int i = (int)Math.Round(seconds * Engine.FramesPerSecond); i > 0; i--)
        {
            Engine.Touch(TouchPhase.Stationary);
            Engine.Frame();
        }
        Engine.Touch(TouchPhase.Ended);
        Engine.Frame();
    }

    /// <summary>The Escape key, the Android back button, for one frame.</summary>
    public static void Escape()
    {
        Engine.KeyDown(KeyCode.Escape);
        Engine.Frame();
    }

    /// <summary>A uGUI button's click: the public method of the scene's script, then the frame it falls in.
    /// False when no script has that method.</summary>
    public static bool Press(string method)
    {
        // The first found script declaring a public, parameterless instance method of that name
        // wins. Inherited methods are skipped because of DeclaredOnly.
        foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
        {
            var action = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (action == null) continue;
            // An exception from the method is logged rather than rethrown, and the frame still
            // runs and true is returned.
            try { action.Invoke(script, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            Engine.Frame();
            return true;
        }
        return false;
    }

    /// <summary>
    /// The object carries nothing but its name.
    /// </summary>
    static T Art<T>(string name) where T : Object, new() => new T { name = name };

    static T Script<T>() where T : MonoBehaviour, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// An Image is added only when a sprite name is given.
    /// </summary>
    static GameObject Ui(string name, string tag, string sprite = null)
    {
        var ui = new GameObject(name) { tag = tag };
        ui.AddComponent<RectTransform>();
        if (sprite != null) ui.AddComponent<Image>().sprite = Art<Sprite>(sprite);
        return ui;
    }

    static GameObject Solid(string name, string tag, float radius)
    {
        // The prefab gets a tag, a circle collider of the given radius and a sprite of the same
        // name.
        var solid = Engine.Prefab(name);
        solid.tag = tag;
        solid.AddComponent<CircleCollider2D>().radius = radius;
        solid.AddComponent<SpriteRenderer>().sprite = Art<Sprite>(name);
        return solid;
    }

    /// <summary>Sets the twelve planet fields (planet1Small … planet4Big) of a script, sprites named planet1-small … planet4-big.</summary>
    static void Planets(MonoBehaviour script, Func<string, float, GameObject> make)
    {
        // Small planets 1–4 are created first, then Normal, then Big.
        for (int size = 0; size < Sizes.Length; size++)
            for (int i = 1; i <= 4; i++)
            {
                string name = "planet" + i + "-" + Sizes[size].ToLowerInvariant();
                // Field gives the field name, for example "planet3-small" becomes "planet3Small".
                script.GetType().GetField(Field(name)).SetValue(script, make(name, 0.05f + 0.05f * size));
            }
    }

    /// <summary>
    /// Only "-s", "-n" and "-b" followed by the size letter are rewritten. Any other text in the
    /// name stays as it is.
    /// </summary>
    static string Field(string planet) => planet.Replace("-s", "S").Replace("-n", "N").Replace("-b", "B");
}
