// The start: does the engine's part for level one. It builds the level in code, plays what the
// animation clips' events would call, and runs frames from keys typed on stdin, one line a step:
// the keys held joined with + (a, d, w, s, j, e, k, space, esc; - for none) and a number of frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static GameObject Make(string tag, float x, float y, int layer = 0)
    {
        var o = new GameObject(tag) { tag = tag, layer = layer };
        o.transform.position = new Vector3(x, y);
        return o;
    }

    /// <summary>
    /// The hitbox's collider starts disabled, so the stub's physics sends it no trigger messages
    /// until a script enables it.
    /// </summary>
    static GameObject Hitbox(GameObject owner, string tag, int damage)
    {
        GameObject box = Make(tag, 0, 0);
        box.transform.SetParent(owner.transform);
        box.transform.localPosition = new Vector3(1, 0);
        box.AddComponent<PolygonCollider2D>().enabled = false;
        box.AddComponent<attack>().damage = damage;
        return box;
    }

    static Slider Slider() => Make("Untagged", 0, 0).AddComponent<Slider>();

    static void Main()
    {
        // Ground on layer 6, the stub's Ground layer: a 200 by 1 box centred at y -1 has its top
        // at -0.5, which is where the player's 1 by 1 box at y 0 ends, so the player starts
        // grounded.
        Make("Untagged", 0, -1, 6).AddComponent<BoxCollider2D>().size = new Vector2(200, 1);

        GameObject player = Make("Player", 0, 0, 7);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        Animator playerAnim = player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        var move = player.AddComponent<PlayerMoveControl>();
        // AddComponent has already run any Awake on this active object, so Awake saw default
        // values; these settings first count from Start, which the first Engine.Frame calls.
        move.runSpeed = 5; move.jumpSpeed = 8; move.gravity = 1; move.health = 5;
        player.AddComponent<Timeback>();
        player.AddComponent<Playerattack>().damage = 1;
        player.AddComponent<shift>();
        Hitbox(player, "attack", 1);

        var listener = Make("keylistener", 0, 0).AddComponent<keyboardlistener>();
        listener.maxtime = 2; listener.player = player;

        GameObject ghost = Make("twice_player", 0, 0, 7);
        ghost.AddComponent<Rigidbody2D>();
        ghost.AddComponent<BoxCollider2D>();
        ghost.AddComponent<SpriteRenderer>();
        ghost.AddComponent<Animator>();
        ghost.AddComponent<Replay>().GameObject = ghost;
        Hitbox(ghost, "attack1", 1);

        AudioSource audio = Make("Untagged", 0, 0).AddComponent<AudioSource>();
        audio.gameObject.AddComponent<SoundManager>();

        var hud = Make("Untagged", 0, 0).AddComponent<Counter_UI>();
        hud.text_shanxian = Make("Untagged", 0, 0).AddComponent<Text>();
        hud.attackbar1 = Make("Untagged", 0, 0);
        hud.evebar1 = Make("Untagged", 0, 0);
        hud.evebar = Slider(); hud.attackbar = Slider(); hud.shanxianbar = Slider(); hud.Clockbar = Slider();
        hud.count_shanxianmax = 3;

        var camera = Make("MainCamera", 0, 1).AddComponent<cameracontrol>();
        camera.smoothTime = 0.2f; camera.positionOffset = new Vector3(0, 1, -10);

        var pause = Make("Untagged", 0, 0).AddComponent<StopGame>();
        pause.play = Make("Untagged", 0, 0);

        GameObject enemy = Make("enemy", 12, 0);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<CapsuleCollider2D>();
        Animator enemyAnim = enemy.AddComponent<Animator>();
        var walker = enemy.AddComponent<enemy1>();
        walker.enemyspeed = 1; walker.health = 3; walker.damage = 1;
        walker.HitPs = enemy.AddComponent<ParticleSystem>();
        // face is private, so reflection sets it; if the field is renamed, GetField returns null
        // and this line throws a NullReferenceException.
        typeof(enemy1).GetField("face", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(walker, -1f);

        var keys = new Dictionary<string, KeyCode> {
            ["a"] = KeyCode.A, ["d"] = KeyCode.D, ["w"] = KeyCode.W, ["s"] = KeyCode.S, ["j"] = KeyCode.J,
            ["e"] = KeyCode.E, ["k"] = KeyCode.K, ["space"] = KeyCode.Space, ["esc"] = KeyCode.Escape };
        int frame = 0, heard = 0;
        float closeAttackAt = -1;
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line runs nothing, prints nothing and leaves the held keys as they were.
            if (words.Length == 0) continue;
            // Keys are released and pressed again on each line, so a key on two lines in a row
            // gives no new key-down: after 'j 1', a second 'j 1' finds J already held the frame
            // before, while a '- 1' line between them makes the second a fresh press.
            foreach (KeyCode key in keys.Values) Input.Release(key);
            if (words[0] == "begin") pause.begin();
            else
            {
                foreach (string key in words[0].Split('+'))
                    if (keys.TryGetValue(key, out KeyCode code)) Input.Press(code);
                // A count that is not a number throws and ends the program; 0 runs no frame but
                // still prints a line.
                int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
                for (int i = 0; i < frames && !Application.quitRequested; i++, frame++)
                {
                    Engine.Frame();
                    // What the clips' events would call.
                    if (closeAttackAt >= 0 && Time.time >= closeAttackAt)
                    {
                        // Sent about 0.1 s of game time after showattack, some six frames at
                        // timeScale 1; at timeScale 0 Time.time stands still and it is never sent.
                        player.SendMessage("closeattack");
                        closeAttackAt = -1;
                    }
                    if (playerAnim.GetBool("attack"))
                    {
                        // The stub keeps a trigger set until it is reset, so without this
                        // showattack would be sent every frame.
                        playerAnim.ResetTrigger("attack");
                        player.SendMessage("showattack");
                        closeAttackAt = Time.time + 0.1f;
                    }
                    // Checked every frame, so die and dead are sent again on each frame the bool
                    // stays set.
                    if (enemyAnim.GetBool("die")) enemy.SendMessage("die");
                    if (playerAnim.GetBool("die")) player.SendMessage("dead");
                }
            }
            string state(Animator a) => string.Join(",", new[] { "walk", "stand", "jump", "fall", "die" }.Where(a.GetBool));
            // heard counts the clips already printed, so only newer ones show; a null clip, which
            // Resources.Load gives when no file is found, prints as (none).
            var played = SoundManager.audioSrc.played.Skip(heard).Select(c => c?.name ?? "(none)").ToList();
            heard += played.Count;
            // One line per input line, after all its frames; the enemy's health shows until it is
            // inactive or destroyed, then gone.
            Console.WriteLine($"frame {frame} player {player.transform.position} v {player.GetComponent<Rigidbody2D>().velocity} health {move.health} [{state(playerAnim)}]"
                + $" play {listener.play} playtwice {listener.playtwice} stop {listener.stop} ghost {ghost.transform.position}"
                + $" clock {hud.Clockbar.value:0.00} attack {hud.attackbar.value:0.00} eve {hud.evebar.value:0.00} dash {hud.text_shanxian.text}"
                + $" enemy {(enemy.activeInHierarchy ? walker.health.ToString() : "gone")}"
                + $" time {Time.timeScale:0.0} paused {pause.play.activeSelf} sounds [{string.Join(",", played)}]");
        }
    }
}
