/*
 * Tests that drive the player and its helpers frame by frame: movement and jumping, the Space
 * rewind with its cooldown and the past self that replays it, sound, sword hitboxes, HUD bars, the
 * dash, the camera and pausing. Scene.Player resets the engine and builds ground whose top is at y
 * = -0.5. It adds a player with run speed 5, jump speed 8 and health 3, a keyboard listener with a
 * maxtime of 1, and the sound manager. Some tests call Engine.Reset directly and build only the
 * objects they need.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void RunsJumpsTwiceAndDies()
    {
        GameObject player = Scene.Player();
        Engine.Frame(5);
        Input.Press(KeyCode.D);
        Engine.Frame(30);
        Assert.True(player.transform.position.x > 2);
        // The horizontal velocity equals runSpeed, 5, while D is held.
        Assert.Equal(5, player.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(player.Anim().GetBool("walk"));
        Input.Release(KeyCode.D);
        Scene.Hold(KeyCode.A, 5);
        Assert.Equal(Quaternion.Euler(0, 180, 0).y, player.transform.localRotation.y);

        // The first W press jumps. A second press 20 frames later, still in the air, gives more
        // than 7 upward. A third press 10 frames after that does not.
        Scene.Hold(KeyCode.W, 1);
        Assert.True(player.Anim().GetBool("jump"));
        Engine.Frame(20);
        float peak = player.transform.position.y;
        Scene.Hold(KeyCode.W, 1);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 7);
        Engine.Frame(10);
        Scene.Hold(KeyCode.W, 1);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < 7);
        Engine.Frame(300);
        Assert.True(player.Anim().GetBool("stand"));
        // The player lands on the ground, whose top is at y = -0.5 because the ground is at y = -1
        // with height 1. Landing resets the jumps, so a player lifted to y = 3 can jump again.
        Assert.True(player.transform.position.y > -0.6f && peak > 1);
        player.transform.position = new Vector3(0, 3);
        Scene.Hold(KeyCode.W, 1);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 7);

        // Between startlimit and endlimit, D must not move the player. endlimit also resets a
        // scaled time back to 1.
        player.SendMessage("startlimit");
        Scene.Hold(KeyCode.D, 10);
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.x);
        Time.timeScale = 0.1f;
        player.SendMessage("endlimit");
        Assert.Equal(1, Time.timeScale);

        // Three points of damage use up the health of 3. The body turns Static, and the dead event
        // removes the player on the next frame.
        player.GetComponent<PlayerMoveControl>().TakeDamage(3);
        Assert.True(player.Anim().GetBool("die"));
        Assert.Equal(RigidbodyType2D.Static, player.GetComponent<Rigidbody2D>().bodyType);
        player.SendMessage("dead");
        Engine.Frame();
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void SpaceRewindsForMaxtimeThenCoolsDown()
    {
        GameObject player = Scene.Player();
        player.Add<Timeback>();
        var listener = GameObject.FindGameObjectWithTag("keylistener").GetComponent<keyboardlistener>();
        // Rewinding before anything is recorded must not log errors. The engine writes any
        // callback that throws to stderr, and Errors collects that text.
        Assert.Equal("", Scene.Errors(() => Scene.Hold(KeyCode.Space, 3)));
        Engine.Frame(70);
        Scene.Hold(KeyCode.D, 120);
        float moved = player.transform.position.x;

        // While Space is held, the listener stops the game and time runs at scale 2. The player
        // moves back by more than 1 within 10 frames.
        Input.Press(KeyCode.Space);
        Engine.Frame(10);
        Assert.True(player.transform.position.x < moved - 1);
        Assert.True(listener.stop);
        Assert.Equal(2, Time.timeScale);
        // After maxtime has run out, the listener turns play off and the player stays put, even
        // though Space is still held.
        Engine.Frame(60);
        Assert.False(listener.play);
        float stopped = player.transform.position.x;
        Assert.True(stopped > 3 && stopped < moved - 3);
        Engine.Frame(10);
        Assert.Equal(stopped, player.transform.position.x);
        Input.Release(KeyCode.Space);
        Engine.Frame(30);

        // During the cooldown, another press of Space does not rewind.
        Scene.Hold(KeyCode.Space, 10);
        Assert.Equal(stopped, player.transform.position.x);
        Engine.Frame(30);
        // After the cooldown a new run can be rewound, and this time play is reported as on.
        Scene.Hold(KeyCode.D, 30);
        moved = player.transform.position.x;
        Input.Press(KeyCode.Space);
        Engine.Frame(10);
        Assert.True(listener.play);
        Assert.True(player.transform.position.x < moved - 1);
    }

    [Fact]
    public void PastSelfReplaysTheRewindWithItsAttacks()
    {
        GameObject player = Scene.Player();
        player.Add<Timeback>();
        // The past self sits on layer 7 under tag twice_player. Its child with tag attack1 is the
        // hitbox that the replay switches on and off.
        GameObject ghost = Scene.Make("twice_player", 0, 0, 7);
        ghost.Add<Rigidbody2D>();
        ghost.Add<BoxCollider2D>();
        ghost.Add<SpriteRenderer>();
        ghost.Add<Animator>();
        ghost.Add<Replay>().GameObject = ghost;
        GameObject hitbox = Scene.Make("attack1");
        hitbox.transform.SetParent(ghost.transform);
        var blade = hitbox.Add<PolygonCollider2D>(p => p.enabled = false);
        // Frames with nothing recorded must log no errors and must leave the ghost where it is.
        Assert.Equal("", Scene.Errors(() => Engine.Frame(30)));
        Assert.Equal(0, ghost.transform.position.x);

        Scene.Hold(KeyCode.D, 60);
        Input.Press(KeyCode.Space);
        Engine.Frame(10);
        // J is pressed during the rewind. Three frames after release the replay enables the blade,
        // and 20 frames later it is off again. The ghost retraces the run past x = 2.
        Input.Press(KeyCode.J);
        Engine.Frame(5);
        Input.Release(KeyCode.J);
        Input.Release(KeyCode.Space);
        Engine.Frame(3);
        Assert.True(blade.enabled);
        Engine.Frame(20);
        Assert.False(blade.enabled);
        Assert.True(ghost.transform.position.x > 2);
    }

    [Fact]
    public void SoundManagerLoadsTheClipsThatTheEventsPlay()
    {
        GameObject player = Scene.Player();
        Engine.Frame();
        Assert.All(new[] { SoundManager.walkClip, SoundManager.swordClip, SoundManager.edoorClip, SoundManager.laserClip }, Assert.NotNull);
        player.SendMessage("playsound");
        // played[^1] is the most recently played clip.
        Assert.Same(SoundManager.walkClip, SoundManager.audioSrc.played[^1]);
    }

    [Fact]
    public void SwordEventsSwitchTheHitboxThatHurtsAnEnemy()
    {
        GameObject player = Scene.Player();
        player.Add<Playerattack>();
        PolygonCollider2D blade = Scene.Hitbox(player, "attack");
        // The walker stands at x = 2, inside the blade that Hitbox places 1.5 ahead of the player.
        enemy1 enemy = Scene.Walker(2);
        Engine.Frame(3);
        Scene.Hold(KeyCode.J, 1);
        Assert.True(player.Anim().GetBool("attack"));
        // showattack is the sword clip's event. It enables the hitbox, slows time to 0.1 and plays
        // the sword clip, so the hit needs 15 frames to register.
        player.SendMessage("showattack");
        Assert.True(blade.enabled);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Same(SoundManager.swordClip, SoundManager.audioSrc.played[^1]);
        Engine.Frame(15);
        Assert.Equal(2, enemy.health);
        Assert.True(enemy.HitPs.isPlaying);
        player.SendMessage("closeattack");
        Assert.False(blade.enabled);
    }

    [Fact]
    public void EachTagReachesItsComponent()
    {
        Engine.Reset();
        GameObject sword = Scene.Make("attack");
        sword.Add<Rigidbody2D>(r => r.bodyType = RigidbodyType2D.Kinematic);
        sword.Add<BoxCollider2D>();
        attack blade = sword.Add<attack>(a => a.damage = 1);
        // Each target is disabled so that its own behaviour cannot change health. Health starts at
        // 5 and HitPs is set only where such a field exists. Every target sits at the origin,
        // overlapping the sword.
        T Target<T>(string tag) where T : MonoBehaviour, new()
        {
            GameObject o = Scene.Make(tag);
            o.Add<BoxCollider2D>();
            return o.Add<T>(t => { t.enabled = false; t.Set("health", 5); if (t.GetType().GetField("HitPs") != null) t.Set("HitPs", o.Add<ParticleSystem>()); });
        }
        // enemy2 additionally needs its sword field to point at the blade.
        MonoBehaviour[] targets = { Target<level1boss>("level1boss"), Target<enemy1>("enemy"), Target<enemy2>("enemy2").Set("sword", blade),
            Target<enemy3>("enemy1"), Target<sheshou>("sheshou"), Target<PlayerMoveControl>("Player"), Target<dcontrol>("Doppelganger") };
        Engine.Frame(2);
        // Each target takes the sword's one point of damage exactly once, which leaves health at
        // 4.
        Assert.All(targets, t => Assert.Equal(4, t.Get<int>("health")));
        Assert.True(blade.limitattack);
    }

    [Fact]
    public void HudBarsFallBackAndRewindLocksThem()
    {
        Engine.Reset();
        GameObject bar1 = Scene.Make(), bar2 = Scene.Make();
        // The HUD needs no player here. One J press and one E press fill the attack and eve bars
        // above 0.45 and show the extra bars. After 300 frames both bars have drained and the
        // extra bars are hidden.
        var hud = Scene.Make().Add<Counter_UI>(h => { h.text_shanxian = Scene.Text(); h.attackbar1 = bar1; h.evebar1 = bar2; h.count_shanxianmax = 3;
            h.attackbar = Scene.Slider(); h.evebar = Scene.Slider(); h.shanxianbar = Scene.Slider(); h.Clockbar = Scene.Slider(); });
        Engine.Frame();
        Scene.Hold(KeyCode.J, 1);
        Scene.Hold(KeyCode.E, 1);
        Assert.True(hud.attackbar.value > 0.45f && bar1.activeSelf && hud.evebar.value > 0.45f && bar2.activeSelf);
        Engine.Frame(300);
        Assert.Equal(0, hud.attackbar.value);
        Assert.False(bar1.activeSelf || bar2.activeSelf);

        // A 30-frame rewind leaves the clock bar between 0.15 and 0.3. J does nothing until 240
        // more frames have passed.
        Scene.Hold(KeyCode.Space, 30);
        Engine.Frame(60);
        Assert.InRange(hud.Clockbar.value, 0.15f, 0.3f);
        Scene.Hold(KeyCode.J, 1);
        Assert.Equal(0, hud.attackbar.value);
        Engine.Frame(240);
        Scene.Hold(KeyCode.J, 1);
        Assert.True(hud.attackbar.value > 0.45f);

        // The dash count starts at 3, and holding K for 10 frames uses one dash, which leaves the
        // text "2".
        Scene.Hold(KeyCode.K, 10);
        Assert.Equal("2", hud.text_shanxian.text);
    }

    [Fact]
    public void KDashesAlongTheDirectionOfTravel()
    {
        GameObject player = Scene.Player();
        player.Add<shift>();
        Engine.Frame(3);
        // A is already held when K dashes, so the player travels past x = -5 to the left.
        Input.Press(KeyCode.A);
        Engine.Frame(2);
        Scene.Hold(KeyCode.K, 5);
        Assert.True(player.transform.position.x < -5);
    }

    [Fact]
    public void CameraFollowsThePlayerWithItsOffset()
    {
        GameObject player = Scene.Player(10);
        // The camera starts at x = 0 and eases toward the player at x = 10 plus the offset. It is
        // partway there after 5 frames and at x = 10, y = 2 to one decimal place after 120 frames.
        var camera = Scene.Make().Add<cameracontrol>(c => { c.smoothTime = 0.2f; c.positionOffset = new Vector3(0, 2, -10); });
        Engine.Frame(5);
        Assert.InRange(camera.transform.position.x, 1, 9);
        Engine.Frame(120);
        Assert.Equal(10, camera.transform.position.x, 1);
        Assert.Equal(2, camera.transform.position.y, 1);
    }

    [Fact]
    public void EscapePausesAndBeginResumes()
    {
        GameObject player = Scene.Player();
        var pause = Scene.Make().Add<StopGame>(s => s.play = Scene.Make());
        Engine.Frame();
        // Escape sets the time scale to 0 and shows the play panel, so D has no effect. begin
        // resumes normal time and hides the panel.
        Scene.Hold(KeyCode.Escape, 1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.play.activeSelf);
        Scene.Hold(KeyCode.D, 30);
        Assert.Equal(0, player.transform.position.x);
        pause.begin();
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.play.activeSelf);
        Scene.Hold(KeyCode.D, 30);
        Assert.True(player.transform.position.x > 1);
    }
}
