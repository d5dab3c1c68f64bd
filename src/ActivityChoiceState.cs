/*
 * Activity-choice screen state that puts its menu prefab onto the scene's canvas for as long as
 * the state runs. It also watches for a held key combination that presets the bars and coins.
 * FinishState destroys the spawned menu.
 */
using UnityEngine;

public class ActivityChoiceState : State
{
    public GameObject uiPrefab;
    private GameObject spawnedUI;
    public override void StartState()
    {
        spawnedUI = Object.Instantiate<GameObject>(uiPrefab);
        spawnedUI.transform.SetParent(Object.FindObjectOfType<Canvas>().transform, false);
        // The new child starts last, so index childCount - 2 moves it back one place and leaves
        // the previously topmost canvas child drawn above it.
        spawnedUI.transform.SetSiblingIndex(spawnedUI.transform.parent.childCount - 2);
    }

    public override void UpdateState()
    {
        // While A, S and D are all held this fires every frame it is polled.
        if (Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.D))
        {
            MonoBehaviourSingleton<WomanBarsController>.get.SetHealth(0.2f);
            MonoBehaviourSingleton<WomanBarsController>.get.SetLove(0.55f);
            // 100 calls, so coins grow by 100 × coinsFromWork.
            for (int i = 0; i < 4 * 25; i++)
            {
                MonoBehaviourSingleton<PlayerData>.get.AddCoinsFromWork();
            }
            MonoBehaviourSingleton<ScenariosManager>.get.RewindToLast();
        }
    }

    public override void FinishState()
    {
        Object.Destroy(spawnedUI);
    }
}
