using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for a player: loads the scene, runs the frames and takes the player's
/// commands, one a line, answering with what the player sees. Tests play through it too.
/// </summary>
public class Host
{
    private const int framesPerSecond = 60;

    private static readonly string[] thingTags =
    {
        Constants.playerTag, Constants.enemyTag, Constants.scorePickupTag, "Orb Fragment", Constants.powerUpPickupTag, "Move Target"
    };
    private static readonly string[] thingNames = { "orb", "enemy", "charge orb", "orb fragment", "power-up", "move target" };

    /// <summary>
    /// The canvases drawn over the screen wherever the camera is; the other screens sit in the world.
    /// </summary>
    private static readonly string[] overlays = { Constants.InGameCanvasName, "Notifications" };

    private readonly GameObject scene;
    private bool away;

    /// <summary>
    /// A fresh world with the scene loaded: active, and its first frame run, so every Start has.
    /// </summary>
    public Host()
    {
        Engine.Reset();
        scene = SceneBuilder.Build();
        scene.SetActive(true);
        Engine.Step(1f / framesPerSecond);
    }

    public GameObject Scene
    {
        get { return scene; }
    }

    public bool HasQuit { get; private set; }

    /// <summary>
    /// Runs one command line: click NAME, tap X Y, slide NAME VALUE, wait SECONDS, background,
    /// foreground, show or quit; # starts a comment. Returns what it prints.
    /// </summary>
    public string Run(string commandLine)
    {
        int comment = commandLine.IndexOf('#');
        string line = (comment >= 0 ? commandLine.Substring(0, comment) : commandLine).Trim();
        if (line.Length == 0 || HasQuit)
        {
            return "";
        }

        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string argument = space < 0 ? "" : line.Substring(space + 1).Trim();

        try
        {
            switch (command)
            {
                case "click":
                    return Click(argument);
                case "tap":
                    string[] pixel = argument.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
                    Engine.Tap(new Vector2(Number(pixel[0]), Number(pixel[1])));
                    Engine.Step(1f / framesPerSecond);
                    return "";
                case "slide":
                    int last = argument.LastIndexOf(' ');
                    return Slide(argument.Substring(0, last).Trim(), Number(argument.Substring(last + 1)));
                case "wait":
                    Wait(Number(argument));
                    return "";
                case "background":
                    SetAway(true);
                    return "";
                case "foreground":
                    SetAway(false);
                    return "";
                case "show":
                    return Show();
                case "quit":
                    SetAway(true);
                    Engine.Quit();
                    HasQuit = true;
                    return "";
                default:
                    return "unknown command: " + command + "\n";
            }
        }
        catch (System.Exception e) when (e is System.FormatException || e is System.IndexOutOfRangeException ||
            e is System.ArgumentOutOfRangeException)
        {
            return "can't read: " + line + "\n";
        }
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The game runs that long; while the app is away no frame runs but the clock passes.
    /// </summary>
    private void Wait(float seconds)
    {
        if (away)
        {
            System.Threading.Thread.Sleep((int)(seconds * 1000f));
            return;
        }

        int frames = Mathf.RoundToInt(seconds * framesPerSecond);
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(1f / framesPerSecond);
        }
    }

    private void SetAway(bool value)
    {
        if (away != value)
        {
            away = value;
            Engine.ApplicationPause(value);
        }
    }

    private string Click(string name)
    {
        Button button = Nearest(scene.GetComponentsInChildren<Button>(), name);
        if (button == null)
        {
            return "no button " + name + "\n";
        }
        if (!button.IsInteractable())
        {
            return name + " can't be pressed\n";
        }
        Handle(button.onClick.Invoke);
        return "";
    }

    private string Slide(string name, float value)
    {
        Slider slider = Nearest(scene.GetComponentsInChildren<Slider>(), name);
        if (slider == null)
        {
            return "no slider " + name + "\n";
        }
        Handle(() => slider.value = value);
        return "";
    }

    /// <summary>
    /// An exception in the game's handler is logged and play goes on, as in the engine.
    /// </summary>
    private static void Handle(System.Action press)
    {
        try
        {
            press();
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// The active control of that name in view; of several, the one on the screen nearest the camera.
    /// </summary>
    private T Nearest<T>(T[] controls, string name) where T : Component
    {
        T best = null;
        float bestDistance = float.MaxValue;
        Vector2 camera = Camera.main.transform.position;
        foreach (T control in controls)
        {
            if (control.name == name && InView(control.transform))
            {
                float distance = Vector2.Distance(camera, ScreenOf(control.transform).position);
                if (distance < bestDistance)
                {
                    best = control;
                    bestDistance = distance;
                }
            }
        }
        return best;
    }

    /// <summary>
    /// On an overlay, or on a screen the camera's view overlaps.
    /// </summary>
    private bool InView(Transform t)
    {
        Transform screen = ScreenOf(t);
        if (System.Array.IndexOf(overlays, screen.name) >= 0)
        {
            return true;
        }
        Camera camera = Camera.main;
        Vector3 offset = screen.position - camera.transform.position;
        float height = 2f * camera.orthographicSize;
        float width = height * UnityEngine.Screen.width / UnityEngine.Screen.height;
        return Mathf.Abs(offset.x) < width && Mathf.Abs(offset.y) < height;
    }

    private Transform ScreenOf(Transform t)
    {
        while (t.parent != null && t.parent != scene.transform)
        {
            t = t.parent;
        }
        return t;
    }

    private string PathOf(Transform t)
    {
        string path = t.name;
        for (t = t.parent; t != null && t != scene.transform; t = t.parent)
        {
            path = t.name + "/" + path;
        }
        return path;
    }

    /// <summary>
    /// The product of the alphas of the canvas groups at and above t.
    /// </summary>
    private static float Alpha(Transform t)
    {
        float alpha = 1f;
        for (; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.enabled)
            {
                alpha *= group.alpha;
            }
        }
        return alpha;
    }

    /// <summary>
    /// " (alpha 0.50)" and the like, for a value short of full; nothing at full.
    /// </summary>
    private static string Partial(string what, float value)
    {
        return value < 0.995f ? string.Format(CultureInfo.InvariantCulture, " ({0} {1:0.00})", what, value) : "";
    }

    /// <summary>
    /// What a player sees and hears: where the camera looks, the music, the background's particles,
    /// anything covering the screen, the texts, buttons and sliders, and the orbs, enemies and
    /// pickups at their screen pixels.
    /// </summary>
    private string Show()
    {
        StringBuilder text = new StringBuilder();
        Vector3 camera = Camera.main.transform.position;
        text.AppendLine(string.Format(CultureInfo.InvariantCulture, "camera {0:0.0} {1:0.0}", camera.x, camera.y));

        AudioSource music = AudioManager.Instance.musicSource;
        text.AppendLine(music.isPlaying ? "music " + music.clip.name + Partial("volume", music.volume) : "music none");

        foreach (ParticleSystem ps in scene.GetComponentInChildren<Background>().GetComponentsInChildren<ParticleSystem>())
        {
            if (ps.emission.enabled)
            {
                text.AppendLine("background " + PathOf(ps.transform).Substring(Constants.backgroundName.Length + 1));
            }
        }

        foreach (Image image in scene.GetComponentsInChildren<Image>())
        {
            RectTransform rect = (RectTransform)image.transform;
            float alpha = image.color.a * Alpha(image.transform);
            if (image.enabled && alpha > 0f && InView(rect) && rect.sizeDelta.x >= UnityEngine.Screen.width && rect.sizeDelta.y >= UnityEngine.Screen.height)
            {
                text.AppendLine("cover " + PathOf(rect) + Partial("alpha", alpha));
            }
        }

        foreach (Text label in scene.GetComponentsInChildren<Text>())
        {
            float alpha = label.color.a * Alpha(label.transform);
            string words = Regex.Replace(label.text, "<[^>]*>", "").Trim().Replace("\n", " / ");
            if (label.enabled && alpha > 0f && words.Length > 0 && InView(label.transform))
            {
                text.AppendLine("text " + PathOf(label.transform) + ": " + words + Partial("alpha", alpha));
            }
        }

        foreach (Button button in scene.GetComponentsInChildren<Button>())
        {
            if (InView(button.transform))
            {
                text.AppendLine("button " + button.name + Colour(button.GetComponent<Image>()) + (button.IsInteractable() ? "" : " (can't press)") + Partial("alpha", Alpha(button.transform)));
            }
        }

        foreach (Slider slider in scene.GetComponentsInChildren<Slider>())
        {
            if (InView(slider.transform))
            {
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "slider {0}: {1:0.##}", slider.name, slider.value));
            }
        }

        Camera view = Camera.main;
        for (int i = 0; i < thingTags.Length; i++)
        {
            foreach (GameObject thing in GameObject.FindGameObjectsWithTag(thingTags[i]))
            {
                Vector3 pixel = view.WorldToScreenPoint(thing.transform.position);
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} at {2:0} {3:0}{4}",
                    thingNames[i], thing.name, pixel.x, pixel.y, State(thing)));
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// " (green)" and the like, where the game has coloured the button other than white.
    /// </summary>
    private static string Colour(Image image)
    {
        Color c = image.color;
        if (c.r == 1f && c.g == 1f && c.b == 1f)
        {
            return "";
        }
        return c == Color.green ? " (green)" : string.Format(CultureInfo.InvariantCulture, " (colour {0:0.##} {1:0.##} {2:0.##})", c.r, c.g, c.b);
    }

    /// <summary>
    /// An orb glows green when it is the one the next tap moves, red otherwise, and is gone once
    /// exploded; a pickup's particles go when it is collected.
    /// </summary>
    private static string State(GameObject thing)
    {
        ScorePickup charge = thing.GetComponent<ScorePickup>();
        OrbFragmentPickup fragment = thing.GetComponent<OrbFragmentPickup>();
        PowerUpPickup powerUp = thing.GetComponent<PowerUpPickup>();
        ParticleSystem particles = charge != null ? charge.pickupPS : fragment != null ? fragment.pickupPS : powerUp != null ? powerUp.pickupPS : null;
        if (particles != null && !particles.gameObject.activeSelf)
        {
            return " (collected)";
        }
        PlayerShip orb = thing.GetComponent<PlayerShip>();
        if (orb == null)
        {
            return "";
        }
        if (!orb.isAlive)
        {
            return " (exploded)";
        }
        return orb.bigGlow.startColor == Color.green ? " (green)" : " (red)";
    }
}
