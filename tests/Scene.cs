using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the objects that a level's scene would hold, with the components and tags the scripts look up.</summary>
static class Scene
{
    public static GameObject Make(string tag = "Untagged", float x = 0, float y = 0, int layer = 0)
    {
        var o = new GameObject(tag) { tag = tag, layer = layer };
        o.transform.position = new Vector3(x, y);
        return o;
    }

    public static T Add<T>(this GameObject o, Action<T> init = null) where T : Component, new()
    {
        T c = o.AddComponent<T>();
        init?.Invoke(c);
        return c;
    }

    /// <summary>Sets a field that the scene's inspector sets, private ones too.</summary>
    public static T Set<T>(this T target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    public static T Get<T>(this object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    public static void Hold(KeyCode key, int frames)
    {
        Input.Press(key);
        Engine.Frame(frames);
        Input.Release(key);
        Engine.Frame();
    }

    /// <summary>What a run logs on stderr, where the engine logs a callback that throws.</summary>
    public static string Errors(Action run)
    {
        var errors = new System.IO.StringWriter();
        System.IO.TextWriter stderr = Console.Error;
        Console.SetError(errors);
        try { run(); }
        finally { Console.SetError(stderr); }
        return errors.ToString();
    }

    public static GameObject Ground() => Make("Untagged", 0, -1, 6).Add<BoxCollider2D>(b => b.size = new Vector2(200, 1)).gameObject;

    /// <summary>The player standing on the ground, with a keyboard listener and the sound manager.</summary>
    public static GameObject Player(float x = 0)
    {
        Engine.Reset();
        Ground();
        var player = Make("Player", x, 0, 7);
        player.Add<Rigidbody2D>();
        player.Add<BoxCollider2D>();
        player.Add<Animator>();
        player.Add<SpriteRenderer>();
        player.Add<PlayerMoveControl>(p => { p.runSpeed = 5; p.jumpSpeed = 8; p.gravity = 1; p.health = 3; });
        Make("keylistener").Add<keyboardlistener>(k => { k.maxtime = 1; k.player = player; });
        Make().Add<AudioSource>().gameObject.Add<SoundManager>();
        return player;
    }

    /// <summary>A sword hitbox in front of its owner, off until its attack event.</summary>
    public static PolygonCollider2D Hitbox(GameObject owner, string tag, int damage = 1)
    {
        GameObject box = Make(tag);
        box.transform.SetParent(owner.transform);
        box.transform.localPosition = new Vector3(1.5f, 0);
        box.Add<attack>(a => a.damage = damage);
        return box.Add<PolygonCollider2D>(p => p.enabled = false);
    }

    public static enemy1 Walker(float x, float speed = 0) => Foe<enemy1>("enemy", x).Set("damage", 1).Set("enemyspeed", speed).Set("face", -1f);

    /// <summary>The conversation panel, its two portraits and its text.</summary>
    public static T Talk<T>(this T script) where T : MonoBehaviour =>
        script.Set("conversation", Make()).Set("conversation_player", Make()).Set("conversation_enermy", Make()).Set("text", Text());

    /// <summary>A template (a prefab): an inactive object that Instantiate copies.</summary>
    public static GameObject Template(string tag)
    {
        GameObject o = Make(tag);
        o.Add<BoxCollider2D>();
        o.SetActive(false);
        return o;
    }

    public static T Foe<T>(string tag, float x, float y = 0) where T : MonoBehaviour, new()
    {
        GameObject o = Make(tag, x, y);
        o.Add<Rigidbody2D>();
        o.Add<CapsuleCollider2D>();
        o.Add<Animator>();
        return o.Add<T>(t => t.Set("health", 3).Set("HitPs", o.Add<ParticleSystem>()));
    }

    public static Animator Anim(this GameObject o) => o.GetComponent<Animator>();
    public static Text Text() => Make().Add<Text>();
    public static Slider Slider() => Make().Add<Slider>();
}
