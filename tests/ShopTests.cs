/*
 * Drives the Shop scene (build index 1) through the Carousel script's Next, Back, Select, BotYes
 * and BotNot, with saved settings set by pref before the load. It checks the label texts, which
 * buttons show, the saved gold and tanks, the sounds played and the carousel's turning.
 */
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
    [Fact]
    public void BrowsingStopsAtEitherEndAndHidesThatArrow()
    {
        Do("load ZTANK/Scenes/Shop", "call Carousel Back");
        Assert.Equal(("TANK TOPO", "COST: 600 G"), (Text("Name"), Text("Cost")));
        Assert.False(Shown("Back"));
        // Four steps from Topo overshoot Rex by one, showing that Next stops at the last tank.
        Do("call Carousel Next", "call Carousel Next", "call Carousel Next", "call Carousel Next");
        Assert.Equal("TANK REX", Text("Name"));
        Assert.Contains("Power = 3000P", Text("Specs"));
        Assert.Equal((false, true), (Shown("Next"), Shown("Back")));
    }

    [Fact]
    public void ShownTankSpinsWhileTheCarouselTurnsToIt()
    {
        // "wait 1" runs 50 frames; turns are compared within 1 degree.
        Do("load 1", "call Carousel Next", "wait 1");
        Assert.Equal(20, Turn("Crab"), 1);
        Assert.Equal(0, Turn("Topo"), 1);
        Assert.InRange(Turn("Carousel"), 50, 60);
    }

    [Fact]
    public void ConfirmedPurchaseTakesTheCostAndSavesTheTank()
    {
        // Sound 1 lets the music and the confirm effect play; without it, as in the next test,
        // both stay silent.
        Do("pref Sound 1", "load 1", "call Carousel Select");
        Assert.True(Shown("Confirm"));
        Assert.Equal((false, false, false), (Shown("Next"), Shown("Back"), Shown("Select")));
        Do("call Carousel BotYes");
        // 900 gold is left after Topo's cost of 600.
        Assert.Equal((900, 1), (Pref("Gold"), Pref("Topo")));
        Assert.Equal(("READY", "900 G"), (Text("Cost"), Text("Gold")));
        Assert.Equal((false, false, true), (Shown("Confirm"), Shown("Back"), Shown("Next")));
        Assert.Equal(("music ", "confirm "), (Of<AudioSource>("Music").played, Of<AudioSource>("Effects").played));
    }

    [Fact]
    public void SoundOffKeepsMusicAndConfirmSilent()
    {
        Do("load 1", "call Carousel Select", "call Carousel BotYes");
        Assert.Equal(("", ""), (Of<AudioSource>("Music").played, Of<AudioSource>("Effects").played));
    }

    [Fact]
    public void DecliningBringsBackOnlyTheArrowsAllowedThere()
    {
        Do("load 1", "call Carousel Select", "call Carousel BotNot");
        Assert.Equal((false, false, true, true), (Shown("Confirm"), Shown("Back"), Shown("Next"), Shown("Select")));
        Do("call Carousel Next", "call Carousel Select", "call Carousel BotNot");
        Assert.Equal((true, true), (Shown("Back"), Shown("Next")));
    }

    [Fact]
    public void TankDearerThanTheGoldCannotBeSelected()
    {
        // 1000 gold against Speedy Gonzales' cost of 1200.
        Do("pref Gold 1000", "load 1", "call Carousel Next", "call Carousel Next", "call Carousel Select");
        Assert.Equal("COST: 1200 G YOUR NEED MORE GOLD", Text("Cost"));
        Assert.Equal((false, true), (Shown("Confirm"), Shown("Select")));
    }

    [Fact]
    public void SelectingAnOwnedTankSavesItsIndexAndLoadsTheStage()
    {
        Do("pref Crab 1", "load 1", "call Carousel Next");
        Assert.Equal("READY", Text("Cost"));
        Do("call Carousel Select");
        // Select loads scene 2 and saves Crab's index, and a clone of Crab is spawned.
        Assert.Equal((2, 1), (Scene, Pref("tanques")));
        Assert.True(Shown("Crab(Clone)"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void EscapeGoesHome(int scene)
    {
        Do($"load {scene}", "key Escape");
        Assert.Equal(0, Scene);
    }
}
