/*
 * Plays the card game scenes by command and checks what each rule leaves behind: card sorting
 * orders (7 closed, 8 open or matched), the Zoom image, the camera's sound source and toggle, the
 * clips it played, and the saved Level. Build index 4 is Memory_01 with two pairs, so Card1 and
 * Card2 match while Card1 and Card3 do not.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MemoryTests : Play
{
    static int Order(string card) => Of<SpriteRenderer>(card).sortingOrder;
    static bool Zoomed => Of<Image>("Zoom").enabled;

    /// <summary>
    /// Clicks each card in turn and waits 2.1 s (105 frames) after each click.
    /// </summary>
    static void Open(params string[] cards)
    {
        foreach (var card in cards) Do("click " + card, "wait 2.1");
    }

    [Fact]
    public void StartShufflesTheCardsOverTheirPositionsWithSoundOn()
    {
        Do("load ZTANK/Scenes/Memory_02");
        // Only the sorted set of x positions is compared, so any shuffle of the cards over them
        // passes.
        var spots = Enumerable.Range(1, 6).Select(i => Get("Card" + i).transform.position.x).Order();
        Assert.Equal(new float[] { 0, 2, 4, 6, 8, 10 }, spots);
        Assert.True(Of<Toggle>("SoundToggle").isOn);
        Assert.True(Of<AudioSource>("Main Camera").enabled);
    }

    [Fact]
    public void SonTogglesTheSound()
    {
        Do("load 4", "call Main Camera Son");
        Assert.Equal((false, false), (Of<Toggle>("SoundToggle").isOn, Of<AudioSource>("Main Camera").enabled));
        Do("call Main Camera Son");
        Assert.Equal((true, true), (Of<Toggle>("SoundToggle").isOn, Of<AudioSource>("Main Camera").enabled));
        Do("pref Sound 0", "load 4");
        Assert.Equal((false, false), (Of<Toggle>("SoundToggle").isOn, Of<AudioSource>("Main Camera").enabled));
    }

    [Fact]
    public void MatchedPairStaysOpenAndCannotBePickedAgain()
    {
        // "wait 0.04" runs two frames.
        Do("load 4", "click Card1", "click Card3", "wait 0.04");
        Assert.Equal((8, 7, "Face1"), (Order("Card1"), Order("Card3"), Of<Image>("Zoom").sprite.name));
        Assert.True(Zoomed);
        Do("wait 2", "click Card1", "wait 0.04");
        Assert.False(Zoomed);
        Open("Card2");
        Assert.Equal((8, 8, "pair "), (Order("Card1"), Order("Card2"), Of<AudioSource>("Main Camera").played));
        Do("click Card1");
        Assert.Null(Of<Playing>("Main Camera").seleccion);
    }

    [Fact]
    public void MismatchTurnsBothCardsBack()
    {
        Do("load 4");
        Open("Card1", "Card3");
        Assert.Equal((7, 7, ""), (Order("Card1"), Order("Card3"), Of<AudioSource>("Main Camera").played));
    }

    [Theory]
    [InlineData(2, "0.94")]
    [InlineData(3, "0.44")]
    [InlineData(7, "1.94")]
    public void DifficultySetsHowLongAnOpenedCardShows(int difficulty, string justBefore)
    {
        // Zoom is still on at justBefore and off 0.12 s (six frames) later.
        Do($"pref Difi {difficulty}", "load 4", "click Card1", "wait " + justBefore);
        Assert.True(Zoomed);
        Do("wait 0.12");
        Assert.False(Zoomed);
    }

    [Fact]
    public void WinSavesTheLevelAndLoadsTheNextAfterFiveSeconds()
    {
        Do("load 4");
        Open("Card1", "Card2", "Card3", "Card4");
        Assert.Contains(" FELICIDADES  ", output.ToString());
        Assert.EndsWith("win ", Of<AudioSource>("Main Camera").played);
        // 4.8 s is 240 frames and the scene is still 4; the next 0.2 s (10 frames) completes the
        // five seconds.
        Do("wait 4.8");
        Assert.Equal(4, Scene);
        Do("wait 0.2");
        Assert.Equal((5, 5), (Scene, Pref("Level")));
    }

    [Fact]
    public void RelReloadsTheSameLevelInstead()
    {
        Do("load 4", "call Main Camera Rel");
        Open("Card1", "Card2", "Card3", "Card4");
        Do("wait 5");
        // The reload keeps the Level of 5 saved by the win but returns to scene 4, with Card1
        // closed again at 7.
        Assert.Equal((4, 5, 7), (Scene, Pref("Level"), Order("Card1")));
    }
}
