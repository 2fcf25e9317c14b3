/*
 * Tests that drive enemy, boss and doppelganger scripts through simulated frames and key presses,
 * then check positions, velocities, animator flags, health and which tagged objects still exist.
 * Each test builds its scene with the Scene helpers. Scene.Player calls Engine.Reset, so every
 * test starts from an empty world. Engine.Frame advances time, and Input.Press, Input.Release and
 * Scene.Hold feed the keyboard. Health and fields without a public setter are read and written by
 * reflection through Get and Set. Animation events that the engine would raise are sent by hand
 * with SendMessage, in the order a clip would fire them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void WalkerHurtsClimbsFreezesAndDies()
    {
        // The player starts at x = -1.5 with health 3, and the walker starts at x = 0 facing -1. A
        // climbing point and a climb end wait further left at x = -3.
        GameObject player = Scene.Player(-1.5f);
        enemy1 enemy = Scene.Walker(0, 1);
        enemy.speed = 1;
        Scene.Make("cilmbingpoint", -3).Add<BoxCollider2D>();
        Scene.Make("climbend", -3, 3).Add<BoxCollider2D>();
        Engine.Frame(30);
        // Moving left at speed 1, the walker is expected to be near x = -0.5 after 30 frames.
        Assert.InRange(enemy.transform.position.x, -0.6f, -0.4f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("walk"));
        Engine.Frame(60);
        // Contact with the walker costs one point of damage, so health goes from 3 to 2.
        Assert.Equal(2, player.GetComponent<PlayerMoveControl>().health);
        Engine.Frame(40);
        Assert.True(enemy.GetComponent<Animator>().GetBool("climb"));
        Assert.True(enemy.transform.position.y > 0.1f);
        Engine.Frame(60);
        Assert.False(enemy.GetComponent<Animator>().GetBool("climb"));
        Assert.True(enemy.transform.position.y > 1.9f);
        // Putting the walker back on the climbing point should set its vertical velocity to its
        // speed of 1.
        enemy.transform.position = new Vector3(-2.5f, 0);
        Engine.Frame();
        Assert.Equal(1, enemy.GetComponent<Rigidbody2D>().velocity.y);

        // Holding Space freezes enemies. The first two frames let the freeze take hold before x is
        // read, and the next 30 frames must leave x unchanged.
        Input.Press(KeyCode.Space);
        Engine.Frame(2);
        float x = enemy.transform.position.x;
        Engine.Frame(30);
        Assert.Equal(x, enemy.transform.position.x);
        Input.Release(KeyCode.Space);

        // Takedamage(3) uses up the default health of 3 that Foe gives. The die flag goes on, but
        // the object stays until its animation events run.
        enemy.Takedamage(3);
        Assert.True(enemy.HitPs.isPlaying && enemy.GetComponent<Animator>().GetBool("die"));
        // destroyrb and then die stand in for the death clip's events: the collider is switched
        // off, the body turns Static, and the object is removed after the next frame.
        enemy.gameObject.SendMessage("destroyrb");
        Assert.False(enemy.GetComponent<CapsuleCollider2D>().enabled);
        Assert.Equal(RigidbodyType2D.Static, enemy.GetComponent<Rigidbody2D>().bodyType);
        enemy.gameObject.SendMessage("die");
        Engine.Frame();
        Assert.Null(GameObject.FindGameObjectWithTag("enemy"));
    }

    [Fact]
    public void GuardAlertsWhilePlayerIsNearHurtsAndFreezes()
    {
        GameObject player = Scene.Player(10);
        // The guard gets tag enemy1 and damage 1. Its gantan is a plain object whose active state
        // shows whether the guard is alerted.
        enemy3 guard = Scene.Foe<enemy3>("enemy1", 0).Set("damage", 1).Set("gantan", Scene.Make());
        Engine.Frame(2);
        Assert.False(guard.gantan.activeSelf);
        // At distance 2.5 the guard turns toward the player, which is a y rotation of 180, and
        // shows gantan. At distance 1 it hits. At distance 10 it calms again.
        player.transform.position = new Vector3(2.5f, 0);
        Engine.Frame(2);
        Assert.True(guard.gantan.activeSelf);
        Assert.Equal(Quaternion.Euler(0, 180, 0).y, guard.transform.localRotation.y);
        player.transform.position = new Vector3(1, 0);
        Engine.Frame(2);
        Assert.Equal(2, player.GetComponent<PlayerMoveControl>().health);
        player.transform.position = new Vector3(10, 0);
        Engine.Frame(2);
        Assert.False(guard.gantan.activeSelf);

        // With health 3, one point of damage leaves 2.
        guard.Takedamage(1);
        Assert.Equal(2, guard.health);
        Assert.True(guard.HitPs.isPlaying);
        // Rewinding zeroes a velocity set by hand, so the guard stays frozen.
        guard.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        Scene.Hold(KeyCode.Space, 2);
        Assert.Equal(0, guard.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void ArcherTurnsToPlayerOrPastSelfAndSteps()
    {
        GameObject player = Scene.Player(0);
        // The archer stands at x = 2 facing 1, and the player at 0 is on its left. It should flip
        // its scale x to -1 and walk at -enemyspeed.
        sheshou archer = Scene.Foe<sheshou>("sheshou", 2).Set("damage", 1).Set("face", 1f).Set("enemyspeed", 1f);
        Engine.Frame(2);
        Assert.Equal(-1, archer.transform.localScale.x);
        Assert.Equal(-1, archer.GetComponent<Rigidbody2D>().velocity.x);

        // With the player moved to -20, the past self on layer 7 at x = 5 should turn the archer
        // back toward +x.
        player.transform.position = new Vector3(-20, 0);
        Scene.Make("twice_player", 5, 0, 7).Add<BoxCollider2D>();
        Engine.Frame(2);
        Assert.Equal(1, archer.transform.localScale.x);
        Assert.Equal(1, archer.GetComponent<Rigidbody2D>().velocity.x);

        Input.Press(KeyCode.Space);
        Engine.Frame(2);
        float x = archer.transform.position.x;
        Engine.Frame(20);
        Assert.Equal(x, archer.transform.position.x);
        archer.Takedamage(3);
        Assert.True(archer.HitPs.isPlaying && archer.GetComponent<Animator>().GetBool("die"));
    }

    [Fact]
    public void EnemyHealthRemovesItsObjectAtZero()
    {
        // No Scene.Player runs here, so the engine is reset directly. Each Takedamage is followed
        // by a frame so that a removal can take effect.
        Engine.Reset();
        enemyhealth enemy = Scene.Make("enemy").Add<enemyhealth>(e => e.health = 2);
        Engine.Frame();
        enemy.Takedamage(1);
        Engine.Frame();
        Assert.NotNull(GameObject.FindGameObjectWithTag("enemy"));
        enemy.Takedamage(1);
        Engine.Frame();
        Assert.Null(GameObject.FindGameObjectWithTag("enemy"));
    }

    [Fact]
    public void MusicianPlaysNotesCountsOneBladeHitAndTalksBeforeLeaving()
    {
        // Notes spawn at (-4, -1.5) under the player at x = -4. Their fields are read through
        // reflection, and the note counter shows how many the spawner has played.
        GameObject player = Scene.Player(-4);
        PolygonCollider2D blade = Scene.Hitbox(player, "attack");
        GameObject note = Scene.Template("note");
        note.Add<yinfu>(y => { y.speed = 1; y.lifeTime = 10; y.damage = 1; });
        showyinfu spawner = Scene.Make("Untagged", -4, -1.5f).Add<showyinfu>(s => { s.intervalTime = 0.25f; s.yinfu = note; });
        GameObject spawner1 = Scene.Make();
        GameObject musician = Scene.Make("enemy2", 3);
        musician.Add<BoxCollider2D>();
        Animator anim = musician.Add<Animator>();
        // The musician gets health 3. Both spawner references must be set, because they are
        // checked to be switched off when it dies.
        enemy2 enemy = musician.Add<enemy2>(e => { e.health = 3; e.HitPs = musician.Add<ParticleSystem>(); e.showyinifu = spawner.gameObject; e.showyinifu1 = spawner1; }).Talk();

        // The frame counts below were chosen to test the timing. After 20 frames no note has
        // played yet. By frame 306 the musician stands with more than 10 notes played. The counter
        // then holds for 18 frames, and after 30 more the attack starts and notes play again.
        Engine.Frame(20);
        Assert.Equal(0, spawner.Get<int>("counter"));
        Engine.Frame(286);
        Assert.True(anim.GetBool("stand") && !anim.GetBool("attack"));
        int played = spawner.Get<int>("counter");
        Assert.True(played > 10);
        Engine.Frame(18);
        Assert.Equal(played, spawner.Get<int>("counter"));
        Engine.Frame(30);
        Assert.True(anim.GetBool("attack") && spawner.Get<int>("counter") > played);
        Assert.True(player.GetComponent<PlayerMoveControl>().health < 3);

        // The musician is moved into the enabled blade and out again twice. Health falls only from
        // 3 to 2, so just one blade hit is counted.
        blade.enabled = true;
        for (int hit = 0; hit < 2; hit++)
        {
            musician.transform.position = blade.transform.position;
            Engine.Frame(2);
            musician.transform.position = new Vector3(3, 0);
            Engine.Frame(2);
        }
        Assert.Equal(2, enemy.health);
        // A kinematic past self that touches the musician twice finishes it off. Its death shows
        // the conversation and switches off both spawners.
        GameObject ghost = Scene.Make("twice_player", 3, 5);
        ghost.Add<Rigidbody2D>(r => r.bodyType = RigidbodyType2D.Kinematic);
        ghost.Add<BoxCollider2D>();
        for (int touch = 0; touch < 2; touch++)
        {
            ghost.transform.position = new Vector3(3, 0);
            Engine.Frame(2);
            ghost.transform.position = new Vector3(3, 5);
            Engine.Frame(2);
        }
        Assert.True(anim.GetBool("die") && enemy.conversation.activeSelf);
        Assert.False(spawner1.activeInHierarchy || spawner.gameObject.activeInHierarchy);
        // Three E presses page through the conversation. The enemy2 object still exists after the
        // second press and is gone after the third press plus one frame.
        Scene.Hold(KeyCode.E, 1);
        Scene.Hold(KeyCode.E, 1);
        Assert.NotNull(GameObject.FindGameObjectWithTag("enemy2"));
        Scene.Hold(KeyCode.E, 1);
        Engine.Frame();
        Assert.Null(GameObject.FindGameObjectWithTag("enemy2"));
        Assert.False(enemy.conversation.activeSelf);
    }

    [Fact]
    public void LevelOneBossShootsThroughItsOpenDoorAndTalksAtZero()
    {
        // The boss at x = 3 should not attack until the door at x = 10 has received opendoor.
        GameObject player = Scene.Player(-3);
        GameObject door = Scene.Make("Entry", 10);
        door.Add<BoxCollider2D>();
        door.Add<Dooropen>();
        GameObject shot = Scene.Template("bullet");
        shot.Add<bullet>(b => { b.speed = 1; b.lifeTime = 4; b.damage = 1; });
        // The Foe helper gives health 3, so Takedamage(3) below is lethal. Talk adds the
        // conversation panel and text.
        level1boss boss = Scene.Foe<level1boss>("level1boss", 3).Talk().Set("gantan", Scene.Make());
        boss.projectile = shot;
        boss.shotPoint = Scene.Make("Untagged", -1.5f, 2).transform;
        boss.startTimeBtwshots = 1;
        Animator anim = boss.GetComponent<Animator>();
        Engine.Frame(2);
        Assert.False(anim.GetBool("attack"));
        door.SendMessage("opendoor");
        Engine.Frame();
        Assert.True(anim.GetBool("attack"));

        // preble and dishoot are the attack clip's events, sent by hand. dishoot fires a copy of
        // the bullet template from a shot point at (-1.5, 2) and plays the laser clip.
        boss.gameObject.SendMessage("preble");
        Engine.Frame(2);
        boss.gameObject.SendMessage("dishoot");
        Assert.Same(SoundManager.laserClip, SoundManager.audioSrc.played[^1]);
        GameObject flying = GameObject.FindGameObjectWithTag("bullet");
        // Moving at speed 1, the bullet is expected past x = -1 after 150 frames, and it costs the
        // player one point of health. After 100 more frames its lifetime of 4 has removed it.
        Engine.Frame(150);
        Assert.True(flying.transform.position.x < -1);
        Assert.Equal(2, player.GetComponent<PlayerMoveControl>().health);
        Engine.Frame(100);
        Assert.Null(GameObject.FindGameObjectWithTag("bullet"));

        // With the player at distance 2, the boss shows gantan and stops attacking.
        player.transform.position = new Vector3(1, 0);
        Engine.Frame();
        Assert.True(boss.gantan.activeSelf && !anim.GetBool("attack"));
        boss.Takedamage(3);
        Assert.True(boss.HitPs.isPlaying && anim.GetBool("die"));
        // The first three E presses leave the conversation showing. The fourth press removes the
        // boss.
        for (int page = 0; page < 3; page++) Scene.Hold(KeyCode.E, 1);
        Assert.True(boss.conversation.activeSelf);
        Scene.Hold(KeyCode.E, 1);
        Assert.Null(GameObject.FindGameObjectWithTag("level1boss"));
    }

    [Fact]
    public void LevelThreeBossMovesAfterTheGeneratorTalkAndFiresLasers()
    {
        GameObject player = Scene.Player(0);
        // The generator is found by its tag close, and its E, Light and walls are plain objects
        // whose active state is checked.
        fadian generator = Scene.Make("close").Add<BoxCollider2D>().gameObject
            .Add<fadian>(f => { f.E = Scene.Make(); f.Light = Scene.Make(); f.wall1 = Scene.Make(); f.wall2 = Scene.Make(); }).Talk();
        GameObject[] lasers = { Scene.Template("lazer"), Scene.Template("lazer") };
        foreach (GameObject l in lasers) l.Add<lazer>(z => z.damage = 1);
        GameObject[] floors = { Scene.Make(), Scene.Make(), Scene.Make() };
        GameObject body = Scene.Make("level3boss", 50, 5);
        body.Add<Rigidbody2D>(r => r.bodyType = RigidbodyType2D.Kinematic);
        body.Add<BoxCollider2D>();
        level3boss boss = body.Add<level3boss>(b =>
        {
            b.place1 = Scene.Make("Untagged", 10).transform; b.place2 = Scene.Make("Untagged", 20).transform; b.place3 = Scene.Make("Untagged", 30).transform;
            // place1 to place3 sit at x = 10, 20 and 30. shotPoint1 follows the player, so lasers
            // fired from it land on the player.
            b.boss = body; b.left = lasers[0]; b.right = lasers[1]; b.intervalTime = 1; b.startTimeBtwshots = 3;
            b.shotPoint1 = player.transform; b.shotPoint2 = b.place3;
            b.g1 = floors[0]; b.g2 = floors[1]; b.g3 = floors[2];
        });
        GameObject[] lights = { Scene.Make(), Scene.Make(), Scene.Make() };
        Scene.Make("Untagged", -20).Add<BoxCollider2D>().gameObject.Add<elight>(e => { e.light1 = lights[0]; e.light2 = lights[1]; e.light3 = lights[2]; });

        Engine.Frame(2);
        // The first E press opens the conversation on the enemy portrait. After three more presses
        // the boss is told to move, and the light, walls and panel switch off.
        Scene.Hold(KeyCode.E, 1);
        Assert.True(generator.conversation_enermy.activeSelf && !generator.conversation_player.activeSelf);
        for (int page = 1; page < 4; page++) Scene.Hold(KeyCode.E, 1);
        Assert.True(generator.bossmove);
        Assert.False(generator.Light.activeSelf || generator.wall1.activeSelf || generator.wall2.activeSelf || generator.conversation.activeSelf);
        Engine.Frame(28);
        // The cast applies before the division, so x = 20 gives place 2. Only the floor at index
        // place - 1 may be active.
        int place = (int)body.transform.position.x / 10;
        Assert.Contains(place, new[] { 1, 2, 3 });
        Assert.Equal(new[] { place - 1 }, Enumerable.Range(0, 3).Where(i => floors[i].activeSelf));

        // The frame counts below were chosen to test the timing. No laser exists for 170 frames,
        // and one appears within the next 20. It hurts the player once and plays the laser clip.
        Engine.Frame(170);
        Assert.Null(GameObject.FindGameObjectWithTag("lazer"));
        Engine.Frame(20);
        Assert.NotNull(GameObject.FindGameObjectWithTag("lazer"));
        Assert.Same(SoundManager.laserClip, SoundManager.audioSrc.played[^1]);
        Assert.Equal(2, player.GetComponent<PlayerMoveControl>().health);
        GameObject beam = GameObject.FindGameObjectWithTag("lazer");
        // closebox is the laser clip's event that switches off its collider. The beam then
        // disappears within 180 frames, and a new one comes within 60.
        beam.SendMessage("closebox");
        Assert.False(beam.GetComponent<BoxCollider2D>().enabled);
        Engine.Frame(180);
        Assert.Null(GameObject.FindGameObjectWithTag("lazer"));
        Engine.Frame(60);
        Assert.NotNull(GameObject.FindGameObjectWithTag("lazer"));

        // The boss script is disabled so it cannot move the body. The body is then placed by hand
        // on the elight trigger at x = -20 and taken off it, so the test sees the lights go off
        // and on.
        boss.enabled = false;
        body.transform.position = new Vector3(-20, 0);
        Engine.Frame(2);
        Assert.DoesNotContain(lights, l => l.activeSelf);
        body.transform.position = new Vector3(50, 5);
        Engine.Frame(2);
        Assert.True(lights.All(l => l.activeSelf));
    }

    [Fact]
    public void DoppelgangerRunsMirroredAttacksAndLoadsSceneNineAtDeath()
    {
        // The player is placed far away at x = -50 so it cannot interfere.
        Scene.Player(-50);
        GameObject twin = Scene.Make("Doppelganger", 0, 0);
        twin.Add<Rigidbody2D>();
        twin.Add<BoxCollider2D>();
        Animator anim = twin.Add<Animator>();
        dcontrol control = twin.Add<dcontrol>(d => { d.runSpeed = 5; d.jumpSpeed = 8; d.gravity = 1; d.health = 2; d.HitPs = twin.Add<ParticleSystem>(); });
        twin.Add<dgattack>();
        PolygonCollider2D blade = Scene.Hitbox(twin, "attackdg");
        Engine.Frame(2);
        // Controls are mirrored, so holding D moves the twin left past x = -2.
        Scene.Hold(KeyCode.D, 30);
        Assert.True(twin.transform.position.x < -2);
        // Placed in the air, the twin can jump once more. A second W press 10 frames later gives
        // no new upward speed above 7, and after 200 frames it has landed and can jump again.
        twin.transform.position = new Vector3(-3, 3);
        Scene.Hold(KeyCode.W, 1);
        Assert.True(twin.GetComponent<Rigidbody2D>().velocity.y > 7);
        Engine.Frame(10);
        Scene.Hold(KeyCode.W, 1);
        Assert.True(twin.GetComponent<Rigidbody2D>().velocity.y < 7);
        Engine.Frame(200);
        Scene.Hold(KeyCode.W, 1);
        Assert.True(anim.GetBool("jump") && twin.GetComponent<Rigidbody2D>().velocity.y > 0);
        Scene.Hold(KeyCode.J, 1);
        Assert.True(anim.GetBool("attack"));
        twin.SendMessage("showattack");
        Assert.True(blade.enabled);
        // The twin has health 2. The first point plays the hit particles, and the second triggers
        // the die flag.
        control.TakeDamage(1);
        Assert.True(control.HitPs.isPlaying);
        control.TakeDamage(1);
        Assert.True(anim.GetBool("die"));
        // dead is the death clip's event. One frame later the active scene's build index must be
        // 9.
        twin.SendMessage("dead");
        Engine.Frame();
        Assert.Equal(9, SceneManager.GetActiveScene().buildIndex);
    }
}
