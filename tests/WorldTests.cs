/*
 * Drives the world's interactive scripts from code. Each fact builds objects through Scene helpers
 * and advances time with Engine.Frame. It feeds keys through Scene.Hold or Input.Press and
 * Input.Release. It then asserts on positions, animator bools, active flags, texts and the active
 * build index. Because behaviours react over frames, the frame counts between steps are part of
 * what each test checks. Trigger and Visit are the shared shortcuts for placing a collidable
 * behaviour and for moving the player to it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// The BoxCollider2D is added to the object before T, so T is attached to an object that
    /// already has a collider.
    /// </summary>
    static T Trigger<T>(string tag, float x, float y = 0) where T : MonoBehaviour, new() => Scene.Make(tag, x, y).Add<BoxCollider2D>().gameObject.Add<T>();

    /// <summary>
    /// Only x is chosen, and y and z are reset to 0. The two frames pass before the caller's next
    /// assertion.
    /// </summary>
    static void Visit(GameObject player, float x)
    {
        player.transform.position = new Vector3(x, 0);
        Engine.Frame(2);
    }

    [Fact]
    public void DoorsAndSwitchesAnswerEAndSpace()
    {
        GameObject player = Scene.Player(0);
        door door = Trigger<door>("Untagged", 0);
        // The door's place is at x=60, so a successful use moves the player from 0 to 60.
        door.E = Scene.Make(); door.player = player; door.time = 0.5f; door.place = Scene.Make("Untagged", 60).transform;
        dynamo dynamo = Trigger<dynamo>("Untagged", 10);
        dynamo.E = Scene.Make(); dynamo.gantan = Scene.Make();
        GameObject entry = Scene.Make("Entry", 40), entry1 = Scene.Make("Entry1", 50);
        entry.Add<Animator>(); entry1.Add<Animator>();
        BoxCollider2D entryBox = entry.Add<BoxCollider2D>();
        Dooropen doorOpen = entry.Add<Dooropen>();
        escreen screen = Trigger<escreen>("Screen", 20);
        screen.E = Scene.Make();
        GameObject electric = Scene.Make("Untagged", 90);
        electric.Add<Animator>(); electric.Add<BoxCollider2D>(); electric.Add<elctridoor>();
        c1 hint = Trigger<c1>("Untagged", 30);
        hint.g = Scene.Make();
        GameObject shutter = Scene.Make();
        shutter.Add<Animator>(); shutter.Add<Closedoor>();

        // Enables the player's "attack" hitbox at the player's own position before any E press in
        // this test.
        PolygonCollider2D sword = Scene.Hitbox(player, "attack");
        sword.transform.localPosition = Vector3.zero;
        Engine.Frame(2);
        sword.enabled = true;
        Engine.Frame(2);
        Scene.Hold(KeyCode.E, 1);
        // Right after E the player is still at 0. The move only shows up after the 30 frames that
        // follow.
        Assert.Equal(0, player.transform.position.x);
        Engine.Frame(30);
        Assert.Equal(60, player.transform.position.x);
        door.place.position = new Vector3(80, 0);
        // Moving place to 80 and pressing E again leaves the player at 60, because the player now
        // stands 60 units from the door at x=0.
        Scene.Hold(KeyCode.E, 1);
        Engine.Frame(40);
        Assert.Equal(60, player.transform.position.x);

        Visit(player, 10);
        Visit(player, 20);
        // E is pressed at x=25, beside neither the dynamo (10) nor the screen (20), so neither
        // door may open.
        Visit(player, 25);
        Scene.Hold(KeyCode.E, 1);
        Assert.False(entry.Anim().GetBool("open") || electric.Anim().GetBool("open"));
        Visit(player, 10);
        Scene.Hold(KeyCode.E, 1);
        // Using the dynamo opens both Entry and Entry1 and shows gantan, which is hidden again
        // within 60 frames.
        Assert.True(entry.Anim().GetBool("open") && entry1.Anim().GetBool("open") && dynamo.gantan.activeSelf);
        Engine.Frame(60);
        Assert.False(dynamo.gantan.activeSelf);

        Visit(player, 20);
        // The screen is used only after the dynamo, and it opens the object carrying elctridoor.
        Scene.Hold(KeyCode.E, 1);
        Assert.True(electric.Anim().GetBool("open"));
        // The animation event names are sent directly. "door" must drop the collider and "sound"
        // must leave edoorClip as the last played clip.
        electric.SendMessage("door");
        electric.SendMessage("sound");
        Assert.False(electric.GetComponent<BoxCollider2D>().enabled);
        Assert.Same(SoundManager.edoorClip, SoundManager.audioSrc.played[^1]);

        Visit(player, 30);
        Assert.True(hint.g.activeSelf);
        Visit(player, 35);
        Assert.False(hint.g.activeSelf);

        entry.SendMessage("opendoor");
        // The count of 2 covers the edoorClip from above plus whatever opendoor plays.
        Assert.True(doorOpen.shoot && !entryBox.enabled && SoundManager.audioSrc.played.Count == 2);
        entry.SendMessage("closedoor");
        Assert.True(!doorOpen.shoot && entryBox.enabled);

        Input.Press(KeyCode.Space);
        Engine.Frame();
        // While Space is held the shutter stays closed. The release on the next frame sets "open".
        Assert.False(shutter.Anim().GetBool("open"));
        Input.Release(KeyCode.Space);
        Engine.Frame();
        Assert.True(shutter.Anim().GetBool("open"));
    }

    [Fact]
    public void TerminalChargesSpawnsAndDropsTheLightThatLoadsTheNextScene()
    {
        GameObject player = Scene.Player(0);
        computer terminal = Trigger<computer>("computer", 0);
        terminal.E = Scene.Make(); terminal.slider = Scene.Slider(); terminal.text = Scene.Text(); terminal.tishi = Scene.Make();
        GameObject template = Scene.Template("Untagged");
        // All four spawners share one template and a 0.5 s interval, and their private counters
        // are compared as a fixed-order array.
        MonoBehaviour[] spawners = { Scene.Make().Add<putenemy>(p => { p.enemy = template; p.intervalTime = 0.5f; }),
            Scene.Make().Add<putenemy1>(p => { p.enemy = template; p.intervalTime = 0.5f; }),
            Scene.Make().Add<putenemy3>(p => { p.enemy = template; p.intervalTime = 0.5f; }),
            Scene.Make().Add<putenemy2>(p => { p.enemy = template; p.intervalTime = 0.5f; }) };
        GameObject light = Scene.Make("light", 100, 5);
        light.Add<Rigidbody2D>(); light.Add<BoxCollider2D>(); light.Add<lightdown>();
        nextscene next = Trigger<nextscene>("Untagged", 100, 0);
        next.sceneIndex = 4; next.loadingScene = Scene.Make(); next.slider = Scene.Slider(); next.text = Scene.Text();
        next.loadingScene.SetActive(false);
        GameObject ghost = Scene.Make("twice_player", 20);
        // A kinematic "twice_player" body stands in for the second character and is moved on and
        // off the terminal at x=0.
        ghost.Add<Rigidbody2D>(r => r.bodyType = RigidbodyType2D.Kinematic);
        ghost.Add<BoxCollider2D>();

        Engine.Frame(2);
        Assert.True(terminal.E.activeSelf);
        Input.Press(KeyCode.E);
        Engine.Frame(30);
        ghost.transform.position = new Vector3(0, 0);
        Engine.Frame(30);
        // After 30 frames of E alone plus 30 with the ghost on the terminal, num is about 4. The
        // text shows "3%" and the slider follows num/100 (4 → 0.04).
        Assert.InRange(terminal.num, 3.8f, 4.2f);
        Assert.Equal("3%", terminal.text.text);
        Assert.InRange(terminal.slider.value, 0.038f, 0.042f);
        // At this charge only the first spawner, putenemy, has produced anything.
        Assert.Equal(new[] { true, false, false, false }, System.Array.ConvertAll(spawners, s => s.Get<int>("counter") > 0));
        Input.Release(KeyCode.E);
        ghost.transform.position = new Vector3(20, 0);
        Visit(player, 10);
        Engine.Frame(60);
        // With both characters away, 60 frames drain num from about 4 to about 1, and tishi
        // appears.
        Assert.InRange(terminal.num, 0.7f, 1.3f);
        Assert.True(terminal.tishi.activeSelf);

        terminal.num = 75;
        ghost.transform.position = new Vector3(0, 0);
        Engine.Frame(2);
        Visit(player, 0);
        Engine.Frame(56);
        // From 75, the 2 frames plus Visit's 2 plus 56 frames of charging add under one point.
        // This reaches the range where putenemy1 and putenemy3 have also spawned, but putenemy2
        // has not.
        Assert.InRange(terminal.num, 75.7f, 76.1f);
        Assert.Equal(new[] { true, true, true, false }, System.Array.ConvertAll(spawners, s => s.Get<int>("counter") > 0));
        Assert.Equal(5, light.transform.position.y);
        Visit(player, 10);
        ghost.transform.position = new Vector3(20, 0);
        Engine.Frame(60);
        // Leaving again drains about three points over 60 frames (76 → 73).
        Assert.InRange(terminal.num, 72.8f, 73.3f);

        terminal.num = 99.9f;
        ghost.transform.position = new Vector3(0, 0);
        Engine.Frame(60);
        Assert.True(terminal.nlight);
        int[] spawned = System.Array.ConvertAll(spawners, s => s.Get<int>("counter"));
        Engine.Frame(60);
        // Once nlight is set, the spawner counters stay unchanged across a further 60 frames.
        Assert.Equal(spawned, System.Array.ConvertAll(spawners, s => s.Get<int>("counter")));
        // The light starts at y=5 and must have fallen below 4 by now.
        Assert.True(light.transform.position.y < 4);
        Engine.Frame(30);
        Assert.True(next.loadingScene.activeSelf);
        Assert.Equal("100%", next.text.text);
        Engine.Frame(2);
        // The nextscene trigger at x=100 first shows its loading screen at "100%" and then
        // activates build index 4.
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MenusAndPortalLoadScenes()
    {
        Engine.Reset();
        var transition = Scene.Make().Add<Transition>(t => { t.loadingScene = Scene.Make(); t.slider = Scene.Slider(); t.text = Scene.Text(); });
        end end = null;
        // SceneBuilder runs for each loaded index. Index 2 gets a zero-gravity Player (z=7)
        // standing on a protal to scene 5, and index 5 gets the end object.
        Engine.SceneBuilder = index =>
        {
            if (index == 2)
            {
                Scene.Make("Player", 0, 0, 7).Add<Rigidbody2D>(r => r.gravityScale = 0).gameObject.Add<BoxCollider2D>();
                Trigger<protal>("Untagged", 0).Set("sceneIndex", 5).Set("loadingScene", Scene.Make()).Set("slider", Scene.Slider()).Set("text", Scene.Text());
            }
            if (index == 5) end = Scene.Make().Add<end>();
        };
        Engine.Frame();
        Assert.False(transition.loadingScene.activeSelf);
        transition.LoadLevel(2);
        Assert.True(transition.loadingScene.activeSelf);
        Engine.Frame(2);
        // Progress steps 33%, 66% and 100% one frame apart after the first two frames.
        Assert.Equal("33%", transition.text.text);
        Engine.Frame();
        Assert.Equal("66%", transition.text.text);
        Engine.Frame();
        Assert.Equal("100%", transition.text.text);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // The player spawned on the portal, so six frames are enough to reach scene 5.
        Engine.Frame(6);
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        end.BackMain();
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        transition.QuitGame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ConversationsTurnPagesWithEAndSendThePlayerOn()
    {
        GameObject player = Scene.Player(-10);
        GameObject camera = Scene.Make();
        // Builds one conversation trigger at x. Its player and camera targets sit at x+5, with the
        // camera target at y=1. An optional hidden object is passed under the field name given by
        // shown.
        void Talk<T>(float x, int pages, string shown = null) where T : MonoBehaviour, new()
        {
            T talk = Trigger<T>("Untagged", x).Talk().Set("player", player).Set("cameran", camera)
                .Set("pplayer", Scene.Make("Untagged", x + 5).transform).Set("pcamera", Scene.Make("Untagged", x + 5, 1).transform);
            GameObject extra = shown == null ? null : Scene.Make();
            // An "enemy" extra gets the body, collider, animator and dcontrol it needs before
            // being handed over.
            if (shown == "enemy") { extra.Add<Rigidbody2D>(); extra.Add<BoxCollider2D>(); extra.Add<Animator>(); extra.Add<dcontrol>(); }
            extra?.SetActive(false);
            if (extra != null) talk.Set(shown, extra);
            Visit(player, x);
            GameObject panel = talk.Get<GameObject>("conversation");
            Assert.True(panel.activeSelf);
            // pages-1 presses keep the panel open, and only the last press closes it.
            for (int page = 1; page < pages; page++) Scene.Hold(KeyCode.E, 1);
            Assert.True(panel.activeSelf);
            // Scene.Errors must report nothing while the closing press is handled.
            Assert.Equal("", Scene.Errors(() => Scene.Hold(KeyCode.E, 1)));
            Assert.False(panel.activeSelf);
            Assert.Equal(x + 5, player.transform.position.x);
            Assert.Equal(1, camera.transform.position.y);
            Assert.True(extra?.activeSelf ?? true);
            // Returning to x must not reopen the finished conversation.
            Visit(player, x);
            Assert.False(panel.activeSelf);
        }
        Talk<conversation1>(0, 5, "twice");
        Talk<conversation2>(20, 2);
        Talk<conversation3>(40, 2);
        Talk<conversation4>(60, 2, "enemy");
    }

    [Fact]
    public void StateBehaviourClearsItsTriggers()
    {
        Engine.Reset();
        Animator animator = Scene.Make().Add<Animator>();
        var clear = new FSMClearSignal { clearAtEnter = new[] { "attack" }, clearAtExit = new[] { "hurt" } };
        animator.SetTrigger("attack");
        animator.SetTrigger("hurt");
        clear.OnStateEnter(animator, default, 0);
        // Entering the state clears only the clearAtEnter trigger ("attack"), and "hurt" survives
        // until exit.
        Assert.True(!animator.GetBool("attack") && animator.GetBool("hurt"));
        clear.OnStateExit(animator, default, 0);
        Assert.False(animator.GetBool("hurt"));
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrTheError()
    {
        Engine.Reset();
        GameObject o = Scene.Make();
        var plain = o.Add<TMP_Dropdown>(d => d.value = 1);
        // Both dropdowns live on the same object and are told apart only by the fields they are
        // assigned to.
        var withPlaceholder = o.Add<TMP_Dropdown>(d => d.value = 2);
        var sample = o.Add<DropdownSample>().Set("text", o.Add<TextMeshProUGUI>())
            .Set("dropdownWithoutPlaceholder", plain).Set("dropdownWithPlaceholder", withPlaceholder);
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n1 - 2", sample.Get<TextMeshProUGUI>("text").text);
        // A value of -1 in the placeholder dropdown is treated as no selection and replaces the
        // listing with the error message.
        withPlaceholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", sample.Get<TextMeshProUGUI>("text").text);
    }
}
