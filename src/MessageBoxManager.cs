/*
 * Dialogue box that shows a talker name and reveals the message one letter per frame at most,
 * pausing longer after punctuation. TalkNode drives it through ShowMessage, OKClicked,
 * endedDisplaying and HideMessage, and showing or hiding also toggles the woman's talking pose. It
 * also hosts a toggled panel listing the player's items. Clicking an item spends one unit, raises
 * love by the item's lovePoints, throws the item's image and plays a hit sound shortly after.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessageBoxManager : MonoBehaviourSingleton<MessageBoxManager>
{
    public GameObject messageBoxGO;
    public Text nameText;
    public Text messageText;
    public Button showItemsButton;
    public RectTransform itemsListParent;
    public GameObject itemPrefab;
    public GameObject throwedItemPrefab;

    private string messageToBeShown;
    /// <summary>
    /// delayBetweenLetters is the base pace from the speed setting. currentDelayBetweenLetters is
    /// the pace for the next letter, after punctuation scaling.
    /// </summary>
    private float delayBetweenLetters;
    private float currentDelayBetweenLetters;
    private int lettersShown;
    private float lastLetterShownTime;
    private bool itemsShown;

    void Awake()
    {
        messageBoxGO.SetActive(false);
        showItemsButton.onClick.AddListener(OnClickShowItems);
        ResetMoney();
    }

    public void ResetMoney()
    {
        // Two toggles return the panel to its prior visibility, but the show pass re-runs
        // SpawnItems, refreshing the kept Money row's icon, amount and click handler.
        OnClickShowItems();
        OnClickShowItems();
    }

    public void ShowMessage(string name, string message, int speed)
    {
        nameText.text = name;

        messageToBeShown = message;
        delayBetweenLetters = CalculateDelayBetweenLetters(speed);
        currentDelayBetweenLetters = delayBetweenLetters;

        // Speed 3 gives a zero delay, so the whole text appears at once and endedDisplaying is
        // already true.
        if (delayBetweenLetters == 0)
        {
            messageText.text = messageToBeShown;
            lettersShown = messageToBeShown.Length;
            lastLetterShownTime = Time.time;
        }
        else
        {
            messageText.text = string.Empty;
            lettersShown = 0;
        }

        messageBoxGO.SetActive(true);
        MonoBehaviourSingleton<GameplayUIManager>.get.SwapWomanTalking();
    }

    public void HideMessage()
    {
        messageBoxGO.SetActive(false);
        MonoBehaviourSingleton<GameplayUIManager>.get.SwapWomanTalking();
    }
    
    public void OKClicked()
    {
        // Reveals every remaining letter in one call, so the next OK press finds the text
        // complete.
        if (lettersShown < messageToBeShown.Length)
        {
            while (lettersShown < messageToBeShown.Length)
            {
                ShowLetter();
                lettersShown++;
            }
        }
    }

    float CalculateDelayBetweenLetters(int speed)
    {
        // Seconds per letter: speed 3 → 0, 2 → 0.00001 (about one letter each frame), 1 → 0.05,
        // and anything else → 0.2. At speed 1 a 20-letter line takes roughly a second plus
        // punctuation pauses.
        if (speed == 3)
            return 0f;
        else if (speed == 2)
            return 0.00001f;
        else if (speed == 1)
            return 0.05f;
        else
            return 0.2f;
    }

    public bool endedDisplaying
    {
        get
        {
            // An empty or never-set message counts as finished.
            if (string.IsNullOrEmpty(messageToBeShown))
                return true;
            return lettersShown >= messageToBeShown.Length;
        }
    }

    void Update()
    {
        if (!endedDisplaying)
        {
            // Paced by currentDelayBetweenLetters, which ShowLetter lengthens after punctuation.
            if (Time.time > lastLetterShownTime + currentDelayBetweenLetters)
            {
                ShowLetter();
                lettersShown++;
                lastLetterShownTime = Time.time;
            }
        }
    }

    void ShowLetter()
    {
        messageText.text += messageToBeShown[lettersShown];
        // The delay before the next letter depends on the one just shown. At base 0.05 a '.' makes
        // the next wait 0.1s and a ',' 0.075s. The last letter sets none.
        if (lettersShown + 1 < messageToBeShown.Length)
        {
            char currentChar = messageToBeShown[lettersShown];
            float multi = GetDelayMultiplierForChar (currentChar);
            currentDelayBetweenLetters = delayBetweenLetters * multi;
        }
    }

    float GetDelayMultiplierForChar(char letter)
    {
        switch (letter)
        {
            case ',': return 1.5f;
            case '.': return 2f;
            case ':':
            case ';': return 1.25f;
            default: return 1f;
        }
    }

    void OnClickShowItems()
    {
        if (itemsShown)
        {
            DestroyItems();
            showItemsButton.GetComponentInChildren<Text>().text = "<";
        }
        else
        {
            SpawnItems();
            showItemsButton.GetComponentInChildren<Text>().text = ">"; 
        }
        itemsShown = !itemsShown;
    }

    void SpawnItems()
    {
        foreach (PlayerData.ItemInfo info in MonoBehaviourSingleton<PlayerData>.get.GetItems())
        {
            // Items with no units left get no row.
            if (info.amount <= 0)
                continue;

            GameObject go;
            // Money reuses the permanent "Money" row already under the list. Every other item gets
            // a new row from itemPrefab.
            if (info.name == "Money")
            {
                go = itemsListParent.FindChild("Money").gameObject;
            }
            else
            {
                go = Instantiate<GameObject>(itemPrefab);
                go.transform.SetParent(itemsListParent, false);
            }

            go.transform.FindChild("Icon").GetComponent<Image>().sprite = info.sprite;
            go.transform.FindChild("Amount").GetComponent<Text>().text = info.amount.ToString();
            // Per-iteration copies give each click handler its own item and row.
            PlayerData.ItemInfo thatItemInfo = info;
            Transform thatTransform = go.transform;
            Button button = go.GetComponentInChildren<Button>();
            // Clearing first keeps the reused Money row from stacking a handler on each refresh.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => OnClickItem(thatItemInfo, thatTransform));
            go.SetActive(true);
        }
    }

    void OnClickItem(PlayerData.ItemInfo item, Transform itemButton)
    {
        if (item.amount > 0)
        {
            // ItemInfo is a class, so this decrements the entry in PlayerData's list. Clicking
            // Money spends coins the same way.
            item.amount--;
            itemButton.FindChild("Amount").GetComponent<Text>().text = item.amount.ToString();
            MonoBehaviourSingleton<WomanBarsController>.get.LoveUp(item.lovePoints);
            GameObject throwedItemGO = Instantiate<GameObject>(throwedItemPrefab);
            throwedItemGO.transform.SetParent(transform, false);
            throwedItemGO.GetComponentInChildren<Image>().sprite = item.sprite;
            // The hit sound is delayed 0.1875s after the throw starts.
            Invoke("PlayHitSound", 0.1875f);
        }
    }

    void PlayHitSound()
    {
        // Random.Range with ints excludes the upper bound, so this plays pain1, pain2 or pain3.
        MonoBehaviourSingleton<AudioManager>.get.PlaySound("pain" + UnityEngine.Random.Range(1, 4));
    }
    
    private void DestroyItems()
    {
        foreach (Transform t in itemsListParent)
        {
            if (t == itemsListParent)
                continue; 

            // The Money row is kept between refreshes. Only rows spawned from itemPrefab are
            // removed.
            if (t.name == "Money")
                continue;

            // Destroy takes effect at the end of the frame, so removing rows here does not disturb
            // the loop over children.
            Destroy(t.gameObject);
        }
    }
}
