/*
 * Activity menu in which each button opens a confirmation popup showing the activity's stamina
 * cost. The popup's go button is only offered when StatsController reports enough stamina.
 * Confirming spends the cost and switches FlowManager to the stored screen prefab.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ChoiceUI : MonoBehaviour
{
    public GameObject popupGameObject;
    public Button popupReturnButton;
    public Button popupGOButton;
    public Text popupText;

    public Button talkingRoomScreen;
    public Button trainingIntScreen;
    public Button trainingCharScreen;
    public Button workingScreen;
    public Button shoppingScreen;
    public Button sleepingScreen;

    /// <summary>
    /// Hold the last opened activity's cost and target screen between OpenPopup and the OK or
    /// return click.
    /// </summary>
    private int currentStaminaCost;
    private GameObject currentScreenPrefab;
    // Use this for initialization
    void Start()
    {
        talkingRoomScreen.onClick.AddListener(GoToTalk);
        trainingIntScreen.onClick.AddListener(GoToInt);
        trainingCharScreen.onClick.AddListener(GoToChar);
        workingScreen.onClick.AddListener(GoToWork);
        shoppingScreen.onClick.AddListener(GoToShop);
        sleepingScreen.onClick.AddListener(GoToSleep);

        popupGameObject.SetActive(false);
        popupReturnButton.onClick.AddListener(OnClickReturn);
        popupGOButton.onClick.AddListener(OnClickOK);
    }

    private void GoToTalk()
    {
        // Talking costs 4 stamina, training and work cost 2, and shopping and sleep are free.
        OpenPopup(4, "Talk to Betty?", MonoBehaviourSingleton<FlowManager>.get.talkingRoomScreen);
    }

    private void GoToInt()
    {
        OpenPopup(2, "Raise INTELLIGENCE?", MonoBehaviourSingleton<FlowManager>.get.trainingIntScreen);
    }

    private void GoToChar()
    {
        OpenPopup(2, "Raise CHARISMA?", MonoBehaviourSingleton<FlowManager>.get.trainingCharScreen);
    }

    private void GoToWork()
    {
        OpenPopup(2, "Earn MONEY?", MonoBehaviourSingleton<FlowManager>.get.workingScreen);
    }

    private void GoToShop()
    {
        OpenPopup(0, "Buy presents?", MonoBehaviourSingleton<FlowManager>.get.shoppingScreen);
    }

    private void GoToSleep()
    {
        OpenPopup(0, "Sleep?\nRegenerate stamina.", MonoBehaviourSingleton<FlowManager>.get.sleepingScreen);
    }

    private void OpenPopup(int staminaCost, string text, GameObject screenPrefab)
    {
        currentStaminaCost = staminaCost;
        // With a cost of 2 the text reads "Raise INTELLIGENCE?" plus a line "(cost 2 STAMINA)". A
        // cost of 0 shows the question alone.
        if (staminaCost > 0)
        {
            popupText.text = text + "\n(cost " + staminaCost + " STAMINA)";
        }
        else
        {
            popupText.text = text;
        }
        popupGameObject.SetActive(true);
        currentScreenPrefab = screenPrefab;
        // For example, stamina 1 against cost 2 hides the go button, so only return is possible.
        if (MonoBehaviourSingleton<StatsController>.get.GetStamina() >= staminaCost)
        {
            popupGOButton.gameObject.SetActive(true);
        }
        else
        {
            popupGOButton.gameObject.SetActive(false);
        }
    }

    void OnClickReturn()
    {
        // Return only closes the popup. Nothing is spent.
        currentScreenPrefab = null;
        popupGameObject.SetActive(false);
    }

    void OnClickOK()
    {
        // The popup is not hidden here, so it is left to the screen change to replace this menu.
        MonoBehaviourSingleton<StatsController>.get.UseStamina(currentStaminaCost);
        MonoBehaviourSingleton<FlowManager>.get.SetScreen(currentScreenPrefab);
    }
}
