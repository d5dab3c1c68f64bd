/*
 * Shop state that puts the shop UI on the canvas and binds four buy buttons to items 1 to 4 of
 * PlayerData's list; entry 0 is skipped. Buying checks coins, adds one unit and deducts the price,
 * and UpdateState refreshes the coin label every frame. Return switches FlowManager back to the
 * activity choice screen, and FinishState destroys the spawned UI.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopState : State
{
    public GameObject uiPrefab;
    private GameObject spawnedUI;
    private ShopUI shopUI;

    public override void StartState()
    {
        spawnedUI = Object.Instantiate<GameObject>(uiPrefab);
        spawnedUI.transform.SetParent(Object.FindObjectOfType<Canvas>().transform, false);
        // Moves the new UI one place below the canvas's previously topmost child.
        spawnedUI.transform.SetSiblingIndex(spawnedUI.transform.parent.childCount - 2);
        shopUI = spawnedUI.GetComponent<ShopUI>();
        shopUI.returnButton.onClick.AddListener(OnReturn);

        for (int i = 0; i < 4; i++)
        {
            Button itemButton = shopUI.itemButtons[i];
            // Needs at least five list entries and four item buttons, or indexing throws.
            PlayerData.ItemInfo info = MonoBehaviourSingleton<PlayerData>.get.GetItems()[i + 1];
            ApplyTo(info, itemButton);

            itemButton.onClick.AddListener(() =>
            {
                // info and itemButton are declared inside the loop, so each button's handler keeps
                // its own pair. At price 5 with 12 coins a buy leaves 7, and with 4 coins nothing
                // happens.
                if (MonoBehaviourSingleton<PlayerData>.get.GetCoins() >= info.price)
                {
                    info.amount++;
                    MonoBehaviourSingleton<PlayerData>.get.SubstractCoins(info.price);
                    ApplyTo(info, itemButton);
                    MonoBehaviourSingleton<AudioManager>.get.PlaySound("Gain cash and buy");
                }
            });
        }
    }

    private void ApplyTo(PlayerData.ItemInfo info, Button itemButton)
    {
        itemButton.transform.FindChild("Name").GetComponent<Text>().text = info.name;
        itemButton.transform.FindChild("Price").GetComponent<Text>().text = info.price + "$";
        itemButton.transform.FindChild("Icon").GetComponent<Image>().sprite = info.sprite;
    }

    public override void UpdateState()
    {
        shopUI.coinsText.text = MonoBehaviourSingleton<PlayerData>.get.GetCoins() + "$";
    }

    public override void FinishState()
    {
        // The listeners added in StartState go with the destroyed UI.
        Object.Destroy(spawnedUI);
    }

    void OnReturn()
    {
        MonoBehaviourSingleton<FlowManager>.get.SetScreen(MonoBehaviourSingleton<FlowManager>.get.activityChoiceScreen);
    }
}
