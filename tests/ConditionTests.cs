/*
 * Tests SimpleConditionalAction and conditionalAction, which act on a target when all (AND) or any
 * (OR) of their condition objects are in the chosen state, and counter, which counts collisions
 * into a Text. Each step changes objects, runs a frame and checks the target, so the order of the
 * SetActive calls and frames is what is being tested.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Simple = SimpleConditionalAction;

public class ConditionTests : Scene
{
    [Fact]
    public void SimpleConditionalActionFiresOnceWhenAllHoldAndAgainAfterAFalseFrame()
    {
        GameObject a = new GameObject("A"), b = Inactive("B"), target = new GameObject("T");
        // The condition is left at its default, which this test treats as being active: while B is
        // inactive nothing happens, and once B is activated both hold and T is deactivated.
        Add<Simple>(c => { c.conditionObjects = new[] { a, b }; c.booleanOption = Simple.Options.AND; c.action = Simple.Actions.Deactivate; c.TargetObject = target; });
        Host.Frame();
        Assert.True(target.activeSelf);
        b.SetActive(true);
        Host.Frame();
        Assert.False(target.activeSelf);
        // Turned back on by hand, T stays on while the condition keeps holding; only after A is
        // off for one frame and on again does the action fire again.
        target.SetActive(true);
        Host.Frame();
        Assert.True(target.activeSelf);
        a.SetActive(false);
        Host.Frame();
        a.SetActive(true);
        Host.Frame();
        Assert.False(target.activeSelf);
    }

    [Fact]
    public void SimpleConditionalActionWithOrFiresAgainAfterReEnableAndCanDestroy()
    {
        GameObject a = new GameObject("A"), b = new GameObject("B"), target = Inactive("T");
        // OR over Deactivated with the default action, which the test shows turning T on once B
        // goes inactive.
        Simple action = Add<Simple>(c => { c.conditionObjects = new[] { a, b }; c.condition = Simple.KindOfEvents.Deactivated; c.booleanOption = Simple.Options.OR; c.TargetObject = target; });
        Host.Frame();
        Assert.False(target.activeSelf);
        b.SetActive(false);
        Host.Frame();
        Assert.True(target.activeSelf);
        target.SetActive(false);
        Host.Frame();
        Assert.False(target.activeSelf);
        // Disabling and re-enabling the object, or below the component, lets it fire again even
        // though the condition never stopped holding.
        action.gameObject.SetActive(false);
        action.gameObject.SetActive(true);
        Host.Frame();
        Assert.True(target.activeSelf);
        action.action = Simple.Actions.Destroy;
        action.enabled = false;
        action.enabled = true;
        Host.Frame();
        // Compared with == rather than Assert.Null, so a destroyed object counts as null, as in
        // Unity.
        Assert.True(target == null);
    }

    [Fact]
    public void ConditionalActionActsWhileAllOrAnyConditionHolds()
    {
        GameObject a = Inactive("A"), b = Inactive("B"), andTarget = new GameObject("T1"), orTarget = Inactive("T2");
        // AND with Deactivate: T1 stays on until both A and B are active. OR with the default
        // action: T2 comes on as soon as A alone is active.
        Add<conditionalAction>(c => { c.conditionObjects = new[] { a, b }; c.action = conditionalAction.Actions.Deactivate; c.target = andTarget; });
        Add<conditionalAction>(c => { c.conditionObjects = new[] { a, b }; c.booleanOption = conditionalAction.Options.OR; c.target = orTarget; });
        Host.Frame();
        Assert.True(andTarget.activeSelf);
        Assert.False(orTarget.activeSelf);
        a.SetActive(true);
        Host.Frame();
        Assert.True(andTarget.activeSelf);
        Assert.True(orTarget.activeSelf);
        b.SetActive(true);
        Host.Frame();
        Assert.False(andTarget.activeSelf);
    }

    [Fact]
    public void ConditionalActionAnimatesPushesPlaysAndDestroys()
    {
        GameObject condition = new GameObject("C"), target = new GameObject("T");
        Animator animator = target.AddComponent<Animator>();
        Rigidbody body = target.AddComponent<Rigidbody>();
        conditionalAction action = Add<conditionalAction>(c =>
        {
            c.conditionObjects = new[] { condition };
            c.target = target;
            c.action = conditionalAction.Actions.Animate;
            c.AnimState = 3;
            // Animate sets the Animator's state to AnimState 3 and, with ReturnToZeroState, back
            // to 0 after 0.25 s; the clip plays on an AudioSource on the action's own object.
            c.ReturnToZeroState = true;
            c.forceVector = new Vector3(50, 0, 0);
            c.sound = new AudioClip();
        });
        Host.Frame();
        Assert.Equal(3, animator.GetInteger("state"));
        Assert.True(action.GetComponent<AudioSource>().isPlaying);
        Host.Run(0.25f);
        Assert.Equal(0, animator.GetInteger("state"));

        // Once each time the condition comes to hold, with one AudioSource.
        void Again(conditionalAction.Actions next)
        {
            action.action = next;
            condition.SetActive(false);
            Host.Frame();
            condition.SetActive(true);
            Host.Run(0.3f);
        }
        Again(conditionalAction.Actions.ApplyForce);
        // A force of (50, 0, 0) leaves an x velocity of 1 to three places, and playing the sound
        // again reused the one AudioSource.
        Assert.Equal(1, body.velocity.x, 3);
        Assert.Single(Object.FindObjectsOfType(typeof(AudioSource)));
        Again(conditionalAction.Actions.Destroy);
        Assert.True(target == null);
    }

    static counter Counter(Text text, GameObject reached, System.Action<counter> set)
    {
        // The shared Text and the reached object are wired before set runs, so each test's set can
        // change any field, ToucherTag included.
        return Add<counter>(c => { c.textObject = text; c.objectToActive = reached; c.ToucherTag = ""; set(c); });
    }

    [Fact]
    public void CounterCountsTouchesUpToTheFinalValue()
    {
        Text text = NewText("0");
        GameObject reached = Inactive("Reached"), ball = new GameObject("Ball") { tag = "Ball" };
        // Counts up only on collisions with the Ball tag: the untagged Other leaves 0, and four
        // touches stop at finalValue 3, shown as 3/3; then Reached turns on and the counter's
        // collider is disabled.
        counter count = Counter(text, reached, c => { c.mode = counter.Modes.increase; c.ToucherTag = "Ball"; c.finalValue = 3; c.showNOfM = true; c.gameObject.AddComponent<Collider>(); });
        Host.Frame();
        count.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Other")));
        Assert.Equal("0", text.text);
        for (int touches = 1; touches <= 4; touches++)
            count.gameObject.SendMessage("OnCollisionEnter", new Collision(ball));
        Assert.Equal("3/3", text.text);
        Assert.True(reached.activeSelf);
        Assert.False(count.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void CounterCountsDownTouchesByItsObjectAndHidesOnTouch()
    {
        Text text = NewText("2");
        GameObject reached = Inactive("Reached"), toucher = new GameObject("Toucher");
        counter[] counts = new counter[2];
        for (int i = 0; i < 2; i++)
            counts[i] = Counter(text, reached, c => { c.mode = counter.Modes.decrease; c.ToucherObject = toucher; c.finalValue = 0; c.DeactivateOnTouch = true; });
        Host.Frame();
        counts[0].gameObject.SendMessage("OnCollisionEnter", new Collision(toucher));
        Assert.False(counts[0].gameObject.activeSelf);
        Assert.Equal("1", text.text);
        Assert.False(reached.activeSelf);

        counts[1].gameObject.SendMessage("OnCollisionEnter", new Collision(toucher));
        Assert.Equal("0", text.text);
        Assert.True(reached.activeSelf);
    }
}
