// The start. It does the engine's part on the stand-in in stubs/: builds the two scenes that the scripts name,
// runs a frame for each line of keys read from standard input and prints what a player sees after each one.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Game
{
    const float ClipLength = 0.5f;

    public static void Main()
    {
        Start("title");
        Run(Console.In);
    }

    /// <summary>Registers level 0, the title, and "debug1", the level, and starts in the one named.</summary>
    public static void Start(string level)
    {
        Engine.levels.Clear();
        Engine.levels.Add("title", Title);
        Engine.levels.Add("debug1", Debug1);
        Engine.Start(level);
    }

    /// <summary>
    /// A line is the keys held for one frame, as KeyCode names them, optionally led by a number of frames to
    /// hold them for. An empty line is one frame with no key held.
    /// </summary>
    public static void Run(TextReader input)
    {
        for (string line = input.ReadLine(); line != null; line = input.ReadLine())
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            int frames = 1;
            if (words.Count > 0 && int.TryParse(words[0], out int count))
            {
                frames = count;
                words.RemoveAt(0);
            }
            string unknown = words.FirstOrDefault(word => !Enum.TryParse(word, out KeyCode key) || !Enum.IsDefined(key));
            if (unknown != null)
            {
                Console.WriteLine("KeyCode has no key " + unknown + ": line skipped");
                continue;
            }
            var keys = words.Select(Enum.Parse<KeyCode>).ToList();
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame(keys);
                Console.WriteLine("frame " + Engine.frame + ": " + string.Join("; ", Engine.scene.Select(Seen)));
            }
        }
    }

    // Where the object is, and what of it shows: its animation, its colour, its particles, the HUD's texture.
    static string Seen(GameObject thing)
    {
        string seen = thing.name + " " + thing.transform.position;
        string clip = thing.transform.animation?.playing;
        if (clip != null)
        {
            seen += " " + clip;
        }
        if (thing.transform.renderer != null)
        {
            seen += " colour " + thing.transform.renderer.material.color;
        }
        if (thing.transform.particleEmitter?.emit == true)
        {
            seen += " particles";
        }
        if (thing.GetComponent("HealthDisplay") is HealthDisplay hud)
        {
            seen += " " + hud.energydisplay?.name;
        }
        return seen;
    }

    static void Title()
    {
        Add(new GameObject("Title")).AddComponent<TitleScreen>().titleSkin = new GUISkin { name = "titleSkin" };
    }

    static void Debug1()
    {
        // The ground's top is at y = 0; it runs from 12 behind the player's start to 100 ahead of it.
        Box(Add(new GameObject("Ground")), new Vector3(0f, -5f, 44f), new Vector3(20f, 10f, 112f), false);

        var smoke = new GameObject("Smoke");
        smoke.AddComponent<AudioSource>();
        smoke.AddComponent<ParticleEmitter>();
        smoke.AddComponent<ExplosionEffect>().blowup = Clip("blowup");

        var bomb = new GameObject("Bomb") { tag = "Bomb" };
        bomb.AddComponent<CharacterController>().height = 1f;
        bomb.AddComponent<SmokeLauncher>().smokeytreat = smoke;

        var player = Add(new GameObject("Player"));
        var controller = player.AddComponent<CharacterController>();
        controller.height = 4f;
        controller.radius = 1f;
        controller.center = new Vector3(0f, 2f, 0f);
        Clips(player, "Stand", "Drop", "Jump", "Hurt", "Fall", "Walk", "Open", "Close");
        player.AddComponent<AudioSource>();
        var controls = player.AddComponent<PlayerController>();
        controls.mimicBomb = bomb;
        foreach (var sound in typeof(PlayerController).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            sound.SetValue(controls, Clip(sound.Name));
        }

        foreach (var (name, z, shooting) in new[] { ("Gol1", 12f, false), ("Gol2", 40f, true) })
        {
            var gol = Add(new GameObject(name) { tag = "Enemy" });
            gol.transform.position = new Vector3(0f, 0f, z);
            Box(gol, new Vector3(0f, 2f, 0f), new Vector3(2f, 4f, 2f), false);
            Box(gol, new Vector3(0f, 2f, 0f), new Vector3(4f, 8f, 4f), true);
            Clips(gol, "Idle", "React");
            var watch = gol.AddComponent<GolAni>();
            watch.target = player.transform;
            watch.shooting = shooting;
            gol.AddComponent<GolHit>().replacewith = smoke;
        }

        var glow = Add(new GameObject("Glow"));
        glow.AddComponent<Renderer>();
        glow.AddComponent<GlowingRed>();
        Add(new GameObject("Camera")).AddComponent<CameraFollow>().target = player.transform;
        var hud = Add(new GameObject("HUD")).AddComponent<HealthDisplay>();
        hud.target = player.transform;
        for (int health = 0; health <= 50; health++)
        {
            string meter = "energy" + health.ToString("00");
            typeof(HealthDisplay).GetField(meter).SetValue(hud, new Texture2D { name = meter });
        }
    }

    static GameObject Add(GameObject thing)
    {
        Engine.scene.Add(thing);
        return thing;
    }

    static void Box(GameObject thing, Vector3 center, Vector3 size, bool isTrigger)
    {
        var box = thing.AddComponent<Collider>();
        box.center = center;
        box.size = size;
        box.isTrigger = isTrigger;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name, length = ClipLength };
    }

    static void Clips(GameObject thing, params string[] names)
    {
        var animation = thing.AddComponent<Animation>();
        foreach (string name in names)
        {
            animation.AddClip(name, ClipLength);
        }
    }
}
