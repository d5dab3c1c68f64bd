/*
 * Plays a named clip from the Audio resources folder on a fresh instance of audioPrefab.
 */
using UnityEngine;

public class AudioManager : MonoBehaviourSingleton<AudioManager>
{
    public GameObject audioPrefab;

    public void PlaySound(string name, bool randomizePitch = false)
    {
        // A clip that does not load is logged as a warning and nothing is spawned.
        AudioClip clip = Resources.Load<AudioClip>("Audio/" + name);
        if (clip == null)
        {
            Debug.LogWarning("Couldn't play " + name + " cause nie ma go");
            return;
        }

        GameObject go = Instantiate<GameObject>(audioPrefab);
        AudioSource source = go.GetComponent<AudioSource>();
        source.clip = clip;
        if (randomizePitch)
            source.pitch += Random.Range(-0.1f, 0.1f);
        source.Play();

        DestroyAfter da = go.GetComponent<DestroyAfter>();
        // The prefab's DestroyAfter component receives the clip length as its duration.
        da.afterDuration = clip.length;
    }
}
