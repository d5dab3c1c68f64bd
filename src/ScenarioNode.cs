/*
 * Base for scenario steps. The caller runs Execute to start a step, polls EndCondition until true,
 * and may check EnterCondition first.
 */
using UnityEngine;

public abstract class ScenarioNode : MonoBehaviour
{
    [System.Serializable]
    public class Conditions
    {
        public float minLove;
    }

    public Conditions enterConditions;

    public abstract void Execute();
    public abstract bool EndCondition();

    public bool EnterCondition()
    {
        // For example, minLove 0.5 with love 0.55 allows entry.
        return MonoBehaviourSingleton<WomanBarsController>.get.GetLove() >= enterConditions.minLove;
    }
}
