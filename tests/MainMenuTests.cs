/*
 * Two scene tests load MainMenu and advance it in 0.01 s frames, bracketing each expected moment
 * between a check just before and one just after.
 */
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest
{
    [Fact]
    public void WalkInStopsThePlayerAndShowsTheMenuFourSecondsLater()
    {
        Run("load MainMenu");
        // The touch happens at time zero, so the menu's four-second delay counts from here.
        Host.Touch(Find("Player"), Find("FinalPoint"));
        Animator player = Get<Animator>("Player");
        Assert.False(player.GetBool("Run"));
        Assert.True(player.GetBool("Idle"));
        Assert.False(Get<splineMove>("Player").enabled);

        // Waiting 3.9 s and then 0.2 s puts the checks 0.1 s either side of the four-second mark.
        Wait(3.9f);
        Assert.False(Find("MenuCanvas").activeSelf);
        Wait(0.2f);
        Assert.True(Find("MenuCanvas").activeSelf);
        foreach (string friend in new[] { "Friend1", "Friend2" })
        {
            Assert.False(Get<AnimationRandom>(friend).enabled);
            Assert.False(Get<Animator>(friend).enabled);
        }
    }

    [Fact]
    public void RandomAnimationStartsAfterEightSecondsThenEverySecond()
    {
        Run("load MainMenu");
        Animator friend = Get<Animator>("Friend1");
        string[] names = Get<AnimationRandom>("Friend1").animnames;

        Wait(7.9f);
        Assert.DoesNotContain(names, friend.GetBool);
        Wait(0.2f);
        Assert.Contains(names, friend.GetBool);

        // Clearing every listed flag lets the next check see only a newly set animation.
        foreach (string name in names) friend.SetBool(name, false);
        Wait(0.9f);
        Assert.DoesNotContain(names, friend.GetBool);
        Wait(0.2f);
        Assert.Contains(names, friend.GetBool);
    }
}
