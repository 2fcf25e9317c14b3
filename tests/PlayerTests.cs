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
        Assert.Equal(5, player.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(player.Anim().GetBool("walk"));
        Input.Release(KeyCode.D);
        Scene.Hold(KeyCode.A, 5);
        Assert.Equal(Quaternion.Euler(0, 180, 0).y, player.transform.localRotation.y);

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
        Assert.True(player.transform.position.y > -0.6f && peak > 1);

        player.SendMessage("startlimit");
        Scene.Hold(KeyCode.D, 10);
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.x);
        Time.timeScale = 0.1f;
        player.SendMessage("endlimit");
        Assert.Equal(1, Time.timeScale);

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
        Engine.Frame(5);
        Scene.Hold(KeyCode.D, 120);
        float moved = player.transform.position.x;

        Input.Press(KeyCode.Space);
        Engine.Frame(10);
        Assert.True(player.transform.position.x < moved - 1);
        Assert.True(listener.stop);
        Assert.Equal(2, Time.timeScale);
        Engine.Frame(60);
        Assert.False(listener.play);
        float stopped = player.transform.position.x;
        Assert.True(stopped > 3 && stopped < moved - 3);
        Engine.Frame(10);
        Assert.Equal(stopped, player.transform.position.x);
        Input.Release(KeyCode.Space);
        Engine.Frame(30);

        Scene.Hold(KeyCode.Space, 10);
        Assert.Equal(stopped, player.transform.position.x);
        Engine.Frame(30);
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
        GameObject ghost = Scene.Make("twice_player", 0, 0, 7);
        ghost.Add<Rigidbody2D>();
        ghost.Add<BoxCollider2D>();
        ghost.Add<SpriteRenderer>();
        ghost.Add<Animator>();
        ghost.Add<Replay>().GameObject = ghost;
        GameObject hitbox = Scene.Make("attack1");
        hitbox.transform.SetParent(ghost.transform);
        var blade = hitbox.Add<PolygonCollider2D>(p => p.enabled = false);
        var errors = new System.IO.StringWriter();
        System.Console.SetError(errors);
        Engine.Frame(30);
        Assert.Equal("", errors.ToString());
        Assert.Equal(0, ghost.transform.position.x);

        Scene.Hold(KeyCode.D, 60);
        Input.Press(KeyCode.Space);
        Engine.Frame(10);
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
        Assert.Same(SoundManager.walkClip, SoundManager.audioSrc.played[^1]);
    }
}
