/*
 * Player inventory held as the inspector-edited itemsDefinitions list. The entry named "Money"
 * doubles as the coin counter used by work, the shop and the item panel. GetItems hands out the
 * live list, so callers change amounts in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerData : MonoBehaviourSingleton<PlayerData> {

    [System.Serializable]
    public class ItemInfo
    {
        public Sprite sprite;
        public string name = string.Empty;
        public int price = 5;
        public float lovePoints = 1;
        public int amount = 1;
    }

    PlayerData.ItemInfo moneyInfo;
    public List<ItemInfo> itemsDefinitions = new List<ItemInfo>();
    public int coinsFromWork = 1;

    void Awake()
    {
        foreach (ItemInfo info in itemsDefinitions)
        {
            // Coin methods all read and write this first "Money" entry, so one must exist before
            // they are called.
            if (info.name == "Money")
            {
                moneyInfo = info;
                break;
            }
        }
    }

    public void AddItem(Sprite itemSprite)
    {
        foreach (ItemInfo info in itemsDefinitions)
        {
            // Every entry whose sprite matches gains one unit, not just the first.
            if (info.sprite == itemSprite)
            {
                info.amount++;
            }
        }
    }

    public List<ItemInfo> GetItems()
    {
        // Returns the list itself, not a copy.
        return itemsDefinitions;
    }

    public void AddCoinsFromWork()
    {
        moneyInfo.amount += coinsFromWork;
    }

    public int GetCoins()
    {
        return moneyInfo.amount;
    }

    public void SubstractCoins(int howMuch)
    {
        // Has no lower bound. ShopState checks GetCoins against the price before calling.
        moneyInfo.amount -= howMuch;
    }
}
