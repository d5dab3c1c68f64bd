using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as a scene load would: under one root that stays inactive
/// until all fields are set, prefabs under a holder that stays inactive. Sprites are blank named
/// placeholders.
/// </summary>
public static class Scene
{
    public static void Load()
    {
        Engine.Unload();
        Transform root = new GameObject("Scene").transform;
        root.gameObject.SetActive(false);
        Transform prefabs = Make("Prefabs", root);
        prefabs.gameObject.SetActive(false);

        // Managers
        FlowManager flow = Add<FlowManager>("FlowManager", root);
        ScenariosManager scenarios = Add<ScenariosManager>("ScenariosManager", root);
        PlayerData player = Add<PlayerData>("PlayerData", root);
        player.itemsDefinitions.Add(Item("Money", 0, 0f, 10));
        player.itemsDefinitions.Add(Item("Flowers", 5, 0.1f, 0));
        player.itemsDefinitions.Add(Item("Chocolate", 10, 0.15f, 0));
        player.itemsDefinitions.Add(Item("Teddy", 20, 0.2f, 0));
        player.itemsDefinitions.Add(Item("Ring", 50, 0.3f, 0));
        AudioSource audioPrefab = Add<AudioSource>("Audio", prefabs);
        audioPrefab.gameObject.AddComponent<DestroyAfter>();
        Add<AudioManager>("AudioManager", root).audioPrefab = audioPrefab.gameObject;
        Add<MusicManager>("MusicManager", root).gameObject.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/music");

        // Canvas
        Transform canvas = Add<Canvas>("Canvas", root).transform;
        GameplayUIManager gameplay = Add<GameplayUIManager>("Gameplay", canvas);
        Transform room = Make("Room", gameplay.transform);
        gameplay.container = room.gameObject;
        gameplay.background = Picture("Background", room, "Room");
        gameplay.woman = Add<Animator>("Woman", room);
        gameplay.bloodEmitter = Add<UIParticlesEmitter>("Blood", gameplay.woman.transform);
        gameplay.bloodEmitter.particlePrefab = Picture("Drop", prefabs, "Blood").gameObject;
        Button itemsButton = Button("Items", room, "<");
        Transform itemsList = Make("ItemsList", room);
        ItemRow("Money", itemsList);

        MessageBoxManager messages = Add<MessageBoxManager>("MessageBox", canvas);
        Transform box = Make("Box", messages.transform);
        messages.messageBoxGO = box.gameObject;
        messages.nameText = Label("Name", box);
        messages.messageText = Label("Message", box);
        Button("OK", box).gameObject.AddComponent<Fire1Button>();
        messages.showItemsButton = itemsButton;
        messages.itemsListParent = (RectTransform)itemsList;
        messages.itemPrefab = ItemRow("Item", prefabs);
        Image thrown = Picture("Thrown", prefabs, null);
        thrown.gameObject.AddComponent<DestroyAfter>();
        messages.throwedItemPrefab = thrown.gameObject;

        ChoiceBoxManager choiceBox = Add<ChoiceBoxManager>("ChoiceBox", canvas);
        choiceBox.backgroundGO = Picture("Background", choiceBox.transform, "Panel").gameObject;
        choiceBox.choice0Button = Button("Choice0", choiceBox.transform);
        choiceBox.choice1Button = Button("Choice1", choiceBox.transform);
        choiceBox.choice2Button = Button("Choice2", choiceBox.transform);

        StatsController stats = Add<StatsController>("Stats", canvas);
        stats.statsWindowRect = (RectTransform)Make("Panel", stats.transform);
        stats.statsWindowPosYShown = 0;
        stats.statsWindowPosYHidden = -100;
        stats.statsWindowRect.anchoredPosition = new Vector2(0f, -100f);
        stats.staminaText = Label("Stamina", stats.statsWindowRect);
        stats.inteligenceText = Label("Intelligence", stats.statsWindowRect);
        stats.charismaText = Label("Coins", stats.statsWindowRect);
        stats.showHideButton = Button("Stats", stats.transform, ">");

        WomanBarsController bars = Add<WomanBarsController>("Bars", canvas);
        bars.healthBarGO = Make("HealthBar", bars.transform).gameObject;
        bars.healthBarMask = (RectTransform)Make("Mask", bars.healthBarGO.transform);
        bars.healthBarFront = (RectTransform)Picture("Front", bars.healthBarMask, "Health").transform;
        bars.loveBarMask = (RectTransform)Make("Mask", Make("LoveBar", bars.transform));
        bars.loveBarFront = (RectTransform)Picture("Front", bars.loveBarMask, "Love").transform;

        FlashManager flash = Add<FlashManager>("Flash", canvas);
        flash.flashImage = flash.gameObject.AddComponent<Image>();
        flash.flashImage.color = new Color(1f, 1f, 1f, 0f);

        // Screens
        ChoiceUI menu = Add<ChoiceUI>("ActivityUI", prefabs);
        menu.talkingRoomScreen = Button("Talk", menu.transform);
        menu.trainingIntScreen = Button("Train", menu.transform);
        menu.trainingCharScreen = Button("Charisma", menu.transform);
        menu.workingScreen = Button("Work", menu.transform);
        menu.shoppingScreen = Button("Shop", menu.transform);
        menu.sleepingScreen = Button("Sleep", menu.transform);
        Transform popup = Make("Popup", menu.transform);
        menu.popupGameObject = popup.gameObject;
        menu.popupText = Label("Text", popup);
        menu.popupReturnButton = Button("Return", popup);
        menu.popupGOButton = Button("GO", popup);
        ActivityChoiceState activityChoice = Add<ActivityChoiceState>("ActivityChoice", prefabs);
        activityChoice.uiPrefab = menu.gameObject;
        flow.activityChoiceScreen = activityChoice.gameObject;
        flow.talkingRoomScreen = Add<TalkingState>("Talking", prefabs).gameObject;

        Transform desk = Make("Desk", prefabs);
        HeadAtWork head = Add<HeadAtWork>("Head", desk);
        head.gameObject.AddComponent<Rigidbody2D>();
        Rigidbody2D debris = Add<Rigidbody2D>("Debris", prefabs);
        debris.gameObject.AddComponent<DestroyAfter>();
        head.spawnOnCollision = new GameObject[] { debris.gameObject };
        head.hitSounds = new string[] { "hit" };
        Add<Collider2D>("Table", desk);
        Transform workUI = Make("WorkUI", prefabs);
        Label("Timer", workUI);
        Button("Work", workUI);
        flow.workingScreen = Working("Working", prefabs, desk, workUI, false);
        flow.trainingIntScreen = Working("TrainingInt", prefabs, desk, workUI, true);
        // The scripts hold no charisma reward: this screen is the training minigame.
        flow.trainingCharScreen = Working("TrainingChar", prefabs, desk, workUI, true);

        ShopUI shopUI = Add<ShopUI>("ShopUI", prefabs);
        shopUI.returnButton = Button("Return", shopUI.transform);
        shopUI.coinsText = Label("Coins", shopUI.transform);
        shopUI.itemButtons = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            shopUI.itemButtons[i] = Add<Button>("Item" + (i + 1), shopUI.transform);
            Label("Name", shopUI.itemButtons[i].transform);
            Label("Price", shopUI.itemButtons[i].transform);
            Picture("Icon", shopUI.itemButtons[i].transform, null);
        }
        ShopState shop = Add<ShopState>("Shop", prefabs);
        shop.uiPrefab = shopUI.gameObject;
        flow.shoppingScreen = shop.gameObject;

        SleepState sleep = Add<SleepState>("Sleep", prefabs);
        sleep.uiPrefab = Label("SleepUI", prefabs, "Zzz...").gameObject;
        flow.sleepingScreen = sleep.gameObject;

        // Scenarios
        Transform first = Make("Scenario1", prefabs);
        Talk(first, "Hi. I am Betty, nice to meet you.", 1);
        Node<PlayMusicNode>(first);
        Talk(first, "What shall we do?");
        ChoiceNode choice = Node<ChoiceNode>(first);
        choice.option0 = "Movies";
        choice.option1 = "Dinner";
        choice.option2 = "Stay home";
        choice.gameObject.SendMessage("OnValidate");
        Node<LoveChangeNode>(choice.transform.GetChild(0));
        Talk(choice.transform.GetChild(0), "I love movies!");
        Node<HealthChangeNode>(choice.transform.GetChild(1));
        Talk(choice.transform.GetChild(1), "Yummy.");
        Node<LoveChangeNode>(choice.transform.GetChild(2)).positive = false;
        Talk(choice.transform.GetChild(2), "Boring...");
        Node<StandUpWomanNode>(first);
        Talk(first, "You are so sweet.").enterConditions.minLove = 0.5f;
        Talk(first, "See you later!", 3);

        Transform second = Make("Scenario2", prefabs);
        Node<ChangeBackgroundSpriteNode>(second).sprite = new Sprite("Park");
        Talk(second, "The park is nice.", 2, "giggle");
        Node<ActivateHealthNode>(second);
        Node<HealthChangeNode>(second).positive = false;
        Node<SetWomanBleedingMode>(second).mode = 1;
        Talk(second, "Ouch, I fell.");
        Node<StopMusicNode>(second);
        Node<SwapWomanTalkingNode>(second);
        Node<SwapWomanTalkingNode>(second);
        Node<PlaySoundNode>(second).soundName = "giggle";

        Transform last = Make("Scenario3", prefabs);
        Node<SetWomanBleedingMode>(last).mode = 2;
        Talk(last, "Goodbye...");
        Node<HideWomanNode>(last);
        Node<PlaySoundNode>(last).soundName = "pain3";
        Node<GoToTitleNode>(last);

        scenarios.scenarios = new Scenario[] { Scenario(first), Scenario(second), Scenario(last) };
        root.gameObject.SetActive(true);
    }

    static Transform Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.transform;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).gameObject.AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, string sprite)
    {
        Image picture = Add<Image>(name, parent);
        picture.sprite = sprite == null ? null : new Sprite(sprite);
        return picture;
    }

    static Button Button(string name, Transform parent, string text = null)
    {
        Button button = Add<Button>(name, parent);
        Label("Text", button.transform, text ?? name);
        return button;
    }

    static GameObject ItemRow(string name, Transform parent)
    {
        Button row = Add<Button>(name, parent);
        Picture("Icon", row.transform, null);
        Label("Amount", row.transform);
        return row.gameObject;
    }

    static PlayerData.ItemInfo Item(string name, int price, float lovePoints, int amount)
    {
        return new PlayerData.ItemInfo { sprite = new Sprite(name), name = name, price = price, lovePoints = lovePoints, amount = amount };
    }

    static GameObject Working(string name, Transform prefabs, Transform desk, Transform ui, bool forceTowardsRight)
    {
        WorkingState working = Add<WorkingState>(name, prefabs);
        working.simulationPrefab = desk.gameObject;
        working.uiPrefab = ui.gameObject;
        working.forceTowardsRight = forceTowardsRight;
        return working.gameObject;
    }

    static Scenario Scenario(Transform scenario)
    {
        return scenario.gameObject.AddComponent<Scenario>();
    }

    static T Node<T>(Transform scenario) where T : ScenarioNode
    {
        return Add<T>(typeof(T).Name, scenario);
    }

    static TalkNode Talk(Transform scenario, string message, int speed = 2, string clipName = "")
    {
        TalkNode talk = Node<TalkNode>(scenario);
        talk.message = message;
        talk.speed = speed;
        talk.clipName = clipName;
        return talk;
    }
}
