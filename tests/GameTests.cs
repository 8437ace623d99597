/*
 * Exercises the GameManager, SimpleImpact and TimedActions components by building each test's
 * objects through the Scene helpers and then advancing Host time. BuildGameManager and Ball supply
 * the shared pieces: a manager whose texts and end-state objects the assertions read, and a tagged
 * ball carrying the components that the movement, animation and reset actions act on. Hit and
 * Timed wire an action source to those pieces. Each assertion follows a Host.Run or Host.Frame, so
 * delayed actions are checked on both sides of their due time.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Entry = TimedActions.Entry;
using Act = TimedActions.Action;

public class GameTests : Scene
{
    /// <summary>
    /// Texts start empty and the win, lose and game-over objects start inactive, so any text or
    /// activation seen later comes from the manager or an action; the tests expect score "0" and
    /// lives 3 at the start.
    /// </summary>
    static GameManager BuildGameManager()
    {
        return Add<GameManager>(g =>
        {
            g.scoreText = NewText();
            g.livesText = NewText();
            g.winObject = Inactive("Win");
            g.loseObject = Inactive("Lose");
            g.gameOverObject = Inactive("GameOver");
        });
    }

    static GameObject Ball()
    {
        // The "Ball" tag is what a TargetTag match looks for.
        var ball = new GameObject("Ball") { tag = "Ball" };
        // The Collider lets the ball be passed to OnTriggerEnter, the Animator holds the "state"
        // integer the animation actions set, MoveTo moves it between (0,0,0) and (0,4,0), and
        // Reseter gives the Reset action something to restore.
        ball.AddComponent<Collider>();
        ball.AddComponent<Animator>();
        ball.AddComponent<MoveTo>().destinations = new[] { new Vector3(0, 0, 0), new Vector3(0, 4, 0) };
        ball.AddComponent<Reseter>();
        return ball;
    }

    /// <summary>
    /// Aims a SimpleImpact straight at this ball object with an empty TargetTag, fires the trigger
    /// message with the ball's collider, then runs one frame so that an undelayed action has taken
    /// effect when it returns; the parameter defaults to "0" and the destination to the target.
    /// </summary>
    static SimpleImpact Hit(GameObject ball, SimpleImpact.Actions action, string parameter = "0", SimpleImpact.ADs to = SimpleImpact.ADs.Target, GameObject third = null)
    {
        SimpleImpact impact = Add<SimpleImpact>(i =>
        {
            i.TargetObject = ball;
            i.TargetTag = "";
            i.action = action;
            i.parameter = parameter;
            i.actionDestination = to;
            i.ThirdObject = third;
        });
        impact.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Host.Frame();
        return impact;
    }

    [Fact]
    public void AHitByTheTargetTagScoresAfterTheDelay()
    {
        GameManager gm = BuildGameManager();
        // Matches by tag with a one-second delay: the score must still read "0" at 0.75 s and read
        // "5" at 1.25 s.
        SimpleImpact impact = Add<SimpleImpact>(i => { i.TargetTag = "Ball"; i.action = SimpleImpact.Actions.IncreaseScore; i.parameter = "5"; i.delay = 1; });
        // Sent first so that a collision from an untagged object is checked to do nothing.
        impact.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Other")));
        impact.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball()));
        Host.Run(0.75f);
        Assert.Equal("0", gm.scoreText.text);
        Host.Run(0.5f);
        Assert.Equal("5", gm.scoreText.text);
    }

    [Fact]
    public void AHitActsOnSourceTargetOrThirdObject()
    {
        GameManager gm = BuildGameManager();
        GameObject ball = Ball();
        // With speed parameter 1, after one second the ball is one unit along its way from (0,0,0)
        // to (0,4,0).
        Hit(ball, SimpleImpact.Actions.StartMove, "1");
        Host.Run(1);
        Near(0, 1, 0, ball.transform.position);
        // Stopping with parameter 1 does not halt the ball at once: it covers only 0.12 more in
        // the next second.
        Hit(ball, SimpleImpact.Actions.StopMove, "1");
        Host.Run(1);
        Near(0, 1.12f, 0, ball.transform.position);
        // Reset puts the ball back at its starting position within the Hit frame.
        Hit(ball, SimpleImpact.Actions.Reset);
        Near(0, 0, 0, ball.transform.position);

        // The parameter becomes the Animator's "state" integer; StopAnimation sets it back to 0.
        Hit(ball, SimpleImpact.Actions.StartAnimation, "2");
        Assert.Equal(2, ball.GetComponent<Animator>().GetInteger("state"));
        Hit(ball, SimpleImpact.Actions.StopAnimation);
        Assert.Equal(0, ball.GetComponent<Animator>().GetInteger("state"));

        GameObject third = Inactive("Third");
        // The ThirdObject destination sends the action to the inactive third object instead of the
        // ball.
        Hit(ball, SimpleImpact.Actions.Activate, to: SimpleImpact.ADs.ThirdObject, third: third);
        Assert.True(third.activeSelf);
        // With Source as destination the impact destroys itself; the == null check relies on
        // Unity's overloaded equality, under which a destroyed object equals null.
        SimpleImpact source = Hit(ball, SimpleImpact.Actions.Destroy, to: SimpleImpact.ADs.Source);
        Assert.True(source == null);
        // Lives go from 3 to 4; taking 3 leaves 1 with no game over, and one more, reaching 0,
        // shows the game-over object.
        Hit(ball, SimpleImpact.Actions.IncreaseLives, "1");
        Assert.Equal("4", gm.livesText.text);
        Hit(ball, SimpleImpact.Actions.DecreaseLives, "3");
        Assert.False(gm.gameOverObject.activeSelf);
        Hit(ball, SimpleImpact.Actions.DecreaseLives, "1");
        Assert.True(gm.gameOverObject.activeSelf);
        Hit(ball, SimpleImpact.Actions.Win);
        Assert.True(gm.winObject.activeSelf);
        // With the default Target destination, Deactivate acts on the ball itself.
        Hit(ball, SimpleImpact.Actions.Deactivate);
        Assert.False(ball.activeSelf);

        // The inspector's check of ThirdObject.
        MethodInfo thirdObjectSet = typeof(SimpleImpact).GetMethod("ThirdObjectSet", BindingFlags.Instance | BindingFlags.NonPublic);
        // ThirdObjectSet is private, so it is reached by reflection: with destination ThirdObject
        // a null third object fails the check, but once the destination is Target a null is
        // accepted.
        SimpleImpact impact = Hit(ball, SimpleImpact.Actions.Activate, to: SimpleImpact.ADs.ThirdObject, third: third);
        Assert.True((bool)thirdObjectSet.Invoke(impact, new object[] { third }));
        Assert.False((bool)thirdObjectSet.Invoke(impact, new object[] { null }));
        impact.actionDestination = SimpleImpact.ADs.Target;
        Assert.True((bool)thirdObjectSet.Invoke(impact, new object[] { null }));
    }

    [Fact]
    public void SimpleImpactPlaysItsSound()
    {
        AudioSource sound = Add<AudioSource>();
        // The sound must be playing one frame after the tagged ball triggers the impact.
        SimpleImpact impact = Add<SimpleImpact>(i => { i.TargetTag = "Ball"; i.action = SimpleImpact.Actions.Activate; i.PlaySound = true; i.audioSource = sound; });
        impact.gameObject.SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
        Host.Frame();
        Assert.True(sound.isPlaying);
    }

    /// <summary>
    /// Entries are set before the TimedActions object wakes, so their delays count from its
    /// activation.
    /// </summary>
    static TimedActions Timed(params Entry[] entries)
    {
        return Add<TimedActions>(t => t.entries = entries);
    }

    [Fact]
    public void TimedEntriesRunInDelayOrder()
    {
        GameManager gm = BuildGameManager();
        GameObject shown = Inactive("Shown"), hidden = new GameObject("Hidden");
        // Entries are listed out of delay order (2, 0.5, 1, 3); the checks at 0.75, 1.25, 2.25 and
        // 3.25 s show that each runs at its own delay, not by position.
        Timed(new Entry { target = shown, action = Act.Activate, delay = 2 },
              new Entry { target = gm.gameObject, action = Act.IncreaseScore, parameter = "3", delay = 0.5f },
              new Entry { target = hidden, action = Act.Deactivate, delay = 1 },
              new Entry { action = Act.LoadScene, Self = true, parameter = "Next", delay = 3 });
        Host.Run(0.75f);
        Assert.Equal("3", gm.scoreText.text);
        Assert.True(hidden.activeSelf);
        Host.Run(0.5f);
        Assert.False(hidden.activeSelf);
        Assert.False(shown.activeSelf);
        Host.Run(1);
        Assert.True(shown.activeSelf);
        // The LoadScene entry has no target and uses Self; until its 3 s delay the active scene is
        // still "Scene", and after it the earlier "Shown" object is gone with the old scene.
        Assert.Equal("Scene", SceneManager.GetActiveScene().name);
        Host.Run(1);
        Assert.Equal("Next", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Count("Shown"));
    }

    [Fact]
    public void TimedEntriesDriveTheGameMovesAnimationsAndResets()
    {
        GameManager gm = BuildGameManager();
        GameObject ball = Ball();
        // The zero-delay entries all run in the first frame: lives drop from 3 to 0 and the
        // game-over, win and lose objects all show. At 1 s StartGame hides them again and restores
        // lives to 3, while the score goes from 0 to -2.
        TimedActions timed = Timed(
            new Entry { target = gm.gameObject, action = Act.DecreaseLives, parameter = "3", delay = 0 },
            new Entry { target = gm.gameObject, action = Act.WinGame, delay = 0 },
            new Entry { target = gm.gameObject, action = Act.LoseGame, delay = 0 },
            new Entry { target = ball, action = Act.StartMove, parameter = "1", delay = 0 },
            new Entry { target = ball, action = Act.StartAnimation, parameter = "4", delay = 0 },
            new Entry { target = ball, action = Act.StopMove, parameter = "1", delay = 1 },
            new Entry { target = gm.gameObject, action = Act.StartGame, delay = 1 },
            new Entry { target = gm.gameObject, action = Act.DecreaseScore, parameter = "2", delay = 1 },
            new Entry { target = ball, action = Act.StopAnimation, delay = 1 });
        Host.Frame();
        Assert.True(gm.gameOverObject.activeSelf && gm.winObject.activeSelf && gm.loseObject.activeSelf);
        Assert.Equal(4, ball.GetComponent<Animator>().GetInteger("state"));
        Host.Run(1);
        Assert.False(gm.gameOverObject.activeSelf || gm.winObject.activeSelf || gm.loseObject.activeSelf);
        Assert.Equal("-2", gm.scoreText.text);
        Assert.Equal("3", gm.livesText.text);
        Assert.Equal(0, ball.GetComponent<Animator>().GetInteger("state"));
        // Moving at speed 1 for a second and then stopping with parameter 1 leaves the ball at
        // 0.875.
        Near(0, 0.875f, 0, ball.transform.position);
        // CheckErrors returns true for this list.
        Assert.True(timed.CheckErrors());

        // The Destroy entry has neither a target nor Self, and CheckErrors now returns false.
        timed.entries = new[] { new Entry { target = ball, action = Act.Reset }, new Entry { action = Act.Destroy }, new Entry { action = Act.ReloadScene, Self = true, delay = 1 } };
        Assert.False(timed.CheckErrors());
        // Turning the object off and on starts the new entries. Reset runs, the Destroy entry logs
        // a null-reference error naming TimedActions.cs, and the ReloadScene entry still fires a
        // second later, removing the ball while the scene stays "Scene".
        timed.gameObject.SetActive(false);
        timed.gameObject.SetActive(true);
        Host.Frame();
        Near(0, 0, 0, ball.transform.position);
        Assert.Contains("############ Solrovia SDK managed error: null reference in TimedActions.cs", Debug.logged);
        Host.Run(1);
        Assert.Equal(0, Count("Ball"));
        Assert.Equal("Scene", SceneManager.GetActiveScene().name);
    }
}
