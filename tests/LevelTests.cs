/*
 * Plays the level's scoring objects through Player's scripted commands and checks the printed
 * lines and the Host.Status summary. Each test begins with StartLevel, which starts the menu and
 * enters the first level. Score, bag count, door states and landed flags build up across the
 * commands within one test, so each assertion depends on what came before it.
 */
using UnityEngine;
using Xunit;
using static Player;

/// <summary>
/// The level objects: money bags, muffins, doors and the parasprite rack.
/// </summary>
public class LevelTests
{
    [Fact]
    public void ABagOrMuffinLandsAndPaysItsDoor()
    {
        StartLevel();
        string output = Play("bag 0");
        Assert.Contains("spawned bits", output);
        Assert.Contains("spawned kaching", output);
        Assert.Contains("door0: closeBag", output);
        // A bag adds 100. The number after the command picks the door, so "bag 0" closes door 0.
        Assert.Contains("score 100, bags 1, doors closeBag open open", Host.Status());
        output = Play("muffin 1");
        Assert.Contains("spawned mufin", output);
        // The muffin adds 150, taking the score from 100 to 250, and closes the second door.
        Assert.Contains("score 250, bags 2, doors closeBag closeMuffin open", Host.Status());
        Assert.Contains("landed moneyBagLanded muffinLanded", Host.Status());
    }

    [Fact]
    public void ABagCountsOnItsFirstContactOnlyAndNotAtAllWithNoEffects()
    {
        StartLevel();
        // Sending a second contact to the same bag checks that only the first one counts: the
        // score stays at 100 and the bag count at 1.
        GameObject bag = Host.Drop(0, false).gameObject;
        bag.SendMessage("OnCollisionEnter2D", new Collision2D());
        bag.SendMessage("OnCollisionEnter2D", new Collision2D());
        Assert.Equal(100, ScoreController.score);
        Assert.Equal(1, ScoreController.moneyBagsCount);

        MoneyBagScript quiet = Host.Drop(1, true);
        // Effects are turned off before the contact, so nothing is spawned, the score is unchanged
        // and door 1 stays open. The landed summary still lists both flags, so landing is recorded
        // either way.
        quiet.noEffects = true;
        string output = Output(() => quiet.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D()));
        Assert.DoesNotContain("spawned", output);
        Assert.Equal(100, ScoreController.score);
        Assert.Contains("doors closeBag open open", Host.Status());
        Assert.Contains("landed moneyBagLanded muffinLanded", Host.Status());
    }

    [Fact]
    public void HittingTheRackScattersTheParaspritesClosesItsDoorAndRemovesIt()
    {
        StartLevel();
        Assert.Contains("door2: closeParasprite", Play("rack"));
        Assert.Contains("parasprites (1.87, 3.66) (4.20, 4.50) (6.53, 3.66)", Host.Status());
        Assert.DoesNotContain("rack up", Host.Status());
        // The rack is still present right after the hit, and a 0.1-second wait is enough to remove
        // it.
        Play("wait 0.1");
        Assert.Contains("rack gone", Host.Status());
    }

    [Fact]
    public void AClosedDoorStaysClosed()
    {
        StartLevel();
        Play("rack");
        // Door 2 is already closed by the rack, so a muffin on it prints no door line and leaves
        // it as closeParasprite.
        Assert.DoesNotContain("door2", Play("muffin 2"));
        Assert.Contains("doors open open closeParasprite", Host.Status());
    }
}
