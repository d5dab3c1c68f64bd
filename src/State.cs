/*
 * FlowManager calls these in turn: StartState once after spawning, UpdateState every frame, and
 * FinishState before destruction.
 */
using UnityEngine;

public abstract class State : MonoBehaviour
{
	public abstract void StartState();
	public abstract void UpdateState();
	public abstract void FinishState();
}
