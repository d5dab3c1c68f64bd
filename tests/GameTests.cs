using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene, as the program does, and plays it with frames, keys and
/// clicks.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Every test reloads the scene and runs one frame, so no state leaks between tests and the
    /// first node is already typing.
    /// </summary>
    public GameTests()
    {
        Scene.Load();
        Engine.Step();
    }

    static MessageBoxManager Box => MonoBehaviourSingleton<MessageBoxManager>.get;
    static WomanBarsController Bars => MonoBehaviourSingleton<WomanBarsController>.get;
    static GameplayUIManager Gameplay => MonoBehaviourSingleton<GameplayUIManager>.get;
    static StatsController Stats => MonoBehaviourSingleton<StatsController>.get;
    static PlayerData Player => MonoBehaviourSingleton<PlayerData>.get;
    static ChoiceUI Menu => Object.FindObjectOfType<ChoiceUI>();
    /// <summary>
    /// Null while the box is hidden, so a closed message can be checked with Assert.Null.
    /// </summary>
    static string Message => Box.messageBoxGO.activeSelf ? Box.messageText.text : null;

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    static void Click(string label)
    {
        Assert.True(Host.Click(label), "no active button shows " + label);
        Engine.Step();
    }

    /// <summary>
    /// The message shown so far is a start of this text.
    /// </summary>
    static void Says(string text)
    {
        // Without this, a hidden box or nothing typed yet would pass, since an empty string starts
        // every text.
        Assert.NotEmpty(Message);
        // Message is the expected start, so a partly typed message passes too.
        Assert.StartsWith(Message, text);
    }

    /// <summary>
    /// A parameter never set gives null rather than throwing, which is how "stand up" is shown to
    /// be unset before the answer.
    /// </summary>
    static object Woman(string parameter) => Gameplay.woman.parameters.GetValueOrDefault(parameter);

    static IEnumerable<string> Sounds() => Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name);

    /// <summary>
    /// Finishes the message being typed, closes it, and lets the next nodes run.
    /// </summary>
    static void Next()
    {
        // While typing, the first Space only completes the text, so a second one is needed to
        // close it.
        if (!Box.endedDisplaying)
            Run("press Space");
        // The short wait lets the next node show its message.
        Run("press Space", "wait 0.1");
    }

    /// <summary>
    /// Plays the first talk through the greeting, the question, the answer, its reply and the
    /// goodbye, ending back in the menu.
    /// </summary>
    static void FirstTalk(string answer)
    {
        Next();
        Next();
        Click(answer);
        Run("wait 0.1");
        Next();
        Next();
    }

    /// <summary>
    /// Picks a menu entry, confirms it in the popup, then lets the chosen state start.
    /// </summary>
    static void Activity(string label)
    {
        Click(label);
        Click("GO");
        Run("wait 0.1");
    }

    [Fact]
    public void TheGameStartsInTheTalkingRoomTypingTheFirstMessage()
    {
        Assert.NotNull(Object.FindObjectOfType<TalkingState>());
        Assert.True(Gameplay.container.activeSelf);
        string early = Message;
        Run("wait 0.3");
        Says("Hi. I am Betty, nice to meet you.");
        // After 0.3 s the text has grown but is not finished, so it is typed over time.
        Assert.True(Message.Length > early.Length);
        Assert.NotEqual("Hi. I am Betty, nice to meet you.", Message);
    }

    [Fact]
    public void OkFinishesTheTypingThenClosesTheMessageAndTheNextNodeRuns()
    {
        Assert.Equal(true, Woman("talking"));
        Run("press Space");
        Assert.Equal("Hi. I am Betty, nice to meet you.", Message);
        Run("press Space");
        Assert.Null(Message);
        Assert.Equal(false, Woman("talking"));
        Assert.Contains("music", Sounds());
        Run("wait 0.1");
        Says("What shall we do?");
        Click("OK");
        Assert.Equal("What shall we do?", Message);
        Click("OK");
        Assert.Null(Message);
        Assert.True(MonoBehaviourSingleton<ChoiceBoxManager>.get.backgroundGO.activeSelf);
        Click("Movies");
        Run("wait 0.1");
        Next();
        // Speed 3 shows the whole message at once.
        Assert.Equal("See you later!", Message);
    }

    [Fact]
    public void ALetterAfterAFullStopComesTwiceAsLateAtSpeedOne()
    {
        // "Hi. I am ..." at speed 1: when the 2nd, 3rd ('.') and 4th letters appear.
        Dictionary<int, float> shownAt = new Dictionary<int, float>();
        while (Box.messageText.text.Length < 4)
        {
            Engine.Step();
            // TryAdd keeps the first frame time at which each length appeared.
            shownAt.TryAdd(Box.messageText.text.Length, Time.time);
        }
        // A plain letter comes about 0.06 s later; the one after '.' about twice that, with a
        // frame of slack either way.
        Assert.InRange(shownAt[3] - shownAt[2], 0.05f, 0.07f);
        Assert.InRange(shownAt[4] - shownAt[3], 0.1f, 0.13f);
    }

    [Theory]
    [InlineData("Movies", 0.4f, 0.5f, "I love movies!")]
    [InlineData("Dinner", 0.3f, 0.6f, "Yummy.")]
    [InlineData("Stay home", 0.2f, 0.5f, "Boring...")]
    public void AnAnswerPlaysItsBranchThenTheTalkGoesOn(string answer, float love, float health, string reply)
    {
        // With love 0.3 and health 0.5, Movies adds 0.1 love, Dinner adds 0.1 health and Stay home
        // takes 0.1 love.
        Bars.SetLove(0.3f);
        Bars.SetHealth(0.5f);
        Assert.Equal(2, Woman("state"));
        Next();
        Next();
        ChoiceBoxManager choices = MonoBehaviourSingleton<ChoiceBoxManager>.get;
        Assert.Equal(new[] { "Movies", "Dinner", "Stay home" },
            new[] { choices.choice0Button, choices.choice1Button, choices.choice2Button }.Select(b => b.GetComponentInChildren<Text>().text));
        Assert.Null(Woman("stand up"));
        Click(answer);
        Run("wait 0.1");
        Says(reply);
        Assert.Equal(love, Bars.GetLove(), 3);
        Assert.Equal(health, Bars.health, 3);
        Next();
        Assert.Equal(true, Woman("stand up"));
        Says("See you later!");
    }

    [Fact]
    public void AnEmptyOptionShowsNoButton()
    {
        // The option is emptied before the choice node is reached, so the buttons are built from
        // the changed value.
        Object.FindObjectOfType<ChoiceNode>().option2 = string.Empty;
        Next();
        Next();
        Assert.True(MonoBehaviourSingleton<ChoiceBoxManager>.get.choice1Button.gameObject.activeSelf);
        Assert.False(MonoBehaviourSingleton<ChoiceBoxManager>.get.choice2Button.gameObject.activeSelf);
    }

    [Fact]
    public void ANodeAboveBettysLoveIsSkippedAndTheNextTalkPlaysTheNextScenario()
    {
        FirstTalk("Movies");
        Assert.NotNull(Menu);
        Assert.False(Gameplay.container.activeSelf);
        Activity("Talk");
        Says("The park is nice.");
    }

    [Fact]
    public void ANodeWhoseMinLoveIsReachedPlays()
    {
        // Love 0.4 meets the node's minimum, so "You are so sweet." plays where it is otherwise
        // skipped.
        Bars.SetLove(0.4f);
        Next();
        Next();
        Click("Movies");
        Run("wait 0.1");
        Next();
        Says("You are so sweet.");
    }

    [Fact]
    public void TheSecondTalkHurtsBettyInThePark()
    {
        FirstTalk("Movies");
        Activity("Talk");
        Assert.Equal("Park", Gameplay.background.sprite.name);
        Assert.Contains("giggle", Sounds());
        Next();
        Says("Ouch, I fell.");
        Assert.True(Bars.healthBarGO.activeSelf);
        // The fall costs 0.1 health; the bleeding then costs about another 0.1 over the next 2 s.
        Assert.InRange(Bars.health, 0.89f, 0.9f);
        Assert.Equal(1, Woman("state"));
        GameObject drop = Gameplay.bloodEmitter.transform.GetChild(0).gameObject;
        Run("wait 2");
        // Compared with == because a destroyed object equals null while the reference is still
        // held.
        Assert.True(drop == null);
        Assert.InRange(Bars.health, 0.79f, 0.8f);
        Run("press Space");
        // Closing the message stops the music; the next frame starts her talking and the giggle.
        Assert.DoesNotContain("music", Sounds());
        Engine.Step();
        Assert.Equal(true, Woman("talking"));
        Run("wait 0.1");
        Assert.Equal(false, Woman("talking"));
        Assert.Contains("giggle", Sounds());
        Assert.NotNull(Menu);
        Run("wait 16");
        Assert.Equal(0f, Bars.health);
        Assert.Equal(1f, Bars.healthBarFront.localScale.y);
    }

    [Fact]
    public void ThrowingAPresentRaisesLoveAndHurtsHer()
    {
        Assert.Equal(1f, Bars.loveBarFront.localScale.x);
        // The list entry is kept, so AddItem and the throw must change the count on that same
        // entry.
        PlayerData.ItemInfo flowers = Player.GetItems()[1];
        Player.AddItem(flowers.sprite);
        Assert.Equal(1, flowers.amount);
        Click("Items");
        Click("Flowers");
        Assert.Equal(0, flowers.amount);
        Assert.Equal(0.1f, Bars.GetLove(), 3);
        Assert.Equal("Flowers", Box.GetComponentInChildren<Image>().sprite.name);
        Assert.DoesNotContain(Sounds(), s => s.StartsWith("pain"));
        // The pain sound comes about 0.2 s after the throw, not at once.
        Run("wait 0.2");
        Assert.Contains(Sounds(), s => s.StartsWith("pain"));
    }

    [Fact]
    public void TheMenuPopupNamesTheCostAndGoSpendsIt()
    {
        FirstTalk("Movies");
        Click("Talk");
        Assert.Equal("Talk to Betty?\n(cost 4 STAMINA)", Menu.popupText.text);
        Assert.True(Menu.popupGOButton.gameObject.activeSelf);
        Click("Return");
        Assert.False(Menu.popupGameObject.activeSelf);
        Click("Charisma");
        Assert.Equal("Raise CHARISMA?\n(cost 2 STAMINA)", Menu.popupText.text);
        Click("Shop");
        Assert.Equal("Buy presents?", Menu.popupText.text);
        // Spending 3 leaves too little for the talk's 4, so its GO is hidden while work's still
        // shows.
        Stats.UseStamina(3);
        Click("Talk");
        Assert.False(Menu.popupGOButton.gameObject.activeSelf);
        Click("Work");
        Click("GO");
        Assert.Equal(1, Stats.GetStamina());
        Assert.NotNull(Object.FindObjectOfType<WorkingState>());
    }

    [Fact]
    public void WorkEarnsCoinsAndTrainingIntelligenceUntilTheTimeLimit()
    {
        FirstTalk("Movies");
        Activity("Work");
        Click("Work");
        // The player starts with 10 coins and each work click adds 1; the click during training
        // adds none.
        Assert.Equal(11, Player.GetCoins());
        Assert.Contains(Object.FindObjectsOfType<Rigidbody2D>(), b => b.name == "Debris");
        Run("wait 3");
        Assert.NotNull(Menu);
        Activity("Train");
        Click("Work");
        Assert.Equal(11, Player.GetCoins());
        Assert.Equal("1", Stats.inteligenceText.text);
    }

    [Fact]
    public void TheShopSellsOnlyWhatTheCoinsCover()
    {
        FirstTalk("Movies");
        Activity("Shop");
        // The ring costs more than the 10 coins, so nothing is bought or spent; flowers then cost
        // 5.
        Click("Ring");
        Assert.Equal(0, Player.GetItems()[4].amount);
        Assert.Equal(10, Player.GetCoins());
        Click("Flowers");
        Assert.Equal(1, Player.GetItems()[1].amount);
        Assert.Equal("5$", Object.FindObjectOfType<ShopUI>().coinsText.text);
    }

    [Fact]
    public void SleepRefillsStaminaAndReturnsToTheMenu()
    {
        FirstTalk("Movies");
        Activity("Sleep");
        Assert.Contains("snoring1", Sounds());
        Assert.Null(Menu);
        Run("wait 3");
        Assert.NotNull(Menu);
        Assert.Equal("10/10", Stats.staminaText.text);
    }

    [Fact]
    public void TheStatsButtonMovesThePanel()
    {
        Click("Stats");
        // Each click toggles the panel between 0 and -100.
        Assert.Equal(0f, Stats.statsWindowRect.anchoredPosition.y);
        Click("Stats");
        Assert.Equal(-100f, Stats.statsWindowRect.anchoredPosition.y);
    }

    [Fact]
    public void TheASDKeysJumpToTheLastTalkWhichEndsInTheIntro()
    {
        FirstTalk("Movies");
        Run("press A S D");
        Assert.Equal(0.2f, Bars.health, 3);
        Assert.Equal(0.55f, Bars.GetLove(), 3);
        Assert.Equal(110, Player.GetCoins());
        Activity("Talk");
        Says("Goodbye...");
        Assert.Equal(0.1f, Bars.health, 3);
        Assert.True(Gameplay.bloodEmitter.transform.childCount >= 10);
        // Unlike Next, no wait follows, so the woman's hiding is checked before the intro scene
        // loads.
        if (!Box.endedDisplaying)
            Run("press Space");
        Run("press Space");
        Assert.False(Gameplay.woman.gameObject.activeSelf);
        Run("wait 0.1");
        Assert.Equal("intro", Application.loadedLevelName);
    }

    [Fact]
    public void AFlashFadesOutOverTheGivenTime()
    {
        FlashManager flash = MonoBehaviourSingleton<FlashManager>.get;
        flash.ShowFlash();
        Assert.Equal(1f, flash.flashImage.color.a);
        flash.HideFlash(2f);
        Run("wait 1");
        // The fade is about linear: halfway through a 2 s fade the alpha is near 0.5.
        Assert.InRange(flash.flashImage.color.a, 0.4f, 0.6f);
        Run("wait 1.1");
        Assert.Equal(0f, flash.flashImage.color.a);
        // A new flash after a finished fade stays fully shown.
        flash.ShowFlash();
        Run("wait 0.1");
        Assert.Equal(1f, flash.flashImage.color.a);
    }

    [Fact]
    public void ASoundPlaysForItsClipsLengthAndAnUnknownOneNot()
    {
        int players = Object.FindObjectsOfType<AudioSource>().Length;
        // An unknown name adds no audio source.
        MonoBehaviourSingleton<AudioManager>.get.PlaySound("no such sound");
        Assert.Equal(players, Object.FindObjectsOfType<AudioSource>().Length);
        MonoBehaviourSingleton<AudioManager>.get.PlaySound("hit");
        // The hit clip lasts between 0.4 and 0.6 s.
        Run("wait 0.4");
        Assert.Contains("hit", Sounds());
        Run("wait 0.2");
        Assert.DoesNotContain("hit", Sounds());
    }

    [Fact]
    public void OnValidateAddsOneBranchPerOptionOnce()
    {
        ChoiceNode choice = new GameObject("Choice").AddComponent<ChoiceNode>();
        choice.option0 = "Yes";
        choice.option1 = "No";
        choice.gameObject.SendMessage("OnValidate");
        // Running it twice must not add the branches again.
        choice.gameObject.SendMessage("OnValidate");
        Assert.Equal(2, choice.transform.childCount);
        Assert.Equal("No", choice.transform.GetChild(1).name);
        Assert.NotNull(choice.transform.GetChild(1).GetComponent<Scenario>());
    }
}
