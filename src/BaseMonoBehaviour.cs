/*
 * Gives the game's scripts shared setup, sounds and scene changes. Init must run first, since it
 * sets the cache, the camera wrapper and the button audio source that PlayOneShot uses.
 * ChangeLevel can leave transition info in GlobalData for the next scene, and UpdateTransitionInfo
 * refreshes this object's entry there.
 */
using AssemblyCSharp;
using Assets.Scripts;
using Assets.Scripts.Models;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseMonoBehaviour : MonoBehaviour
{
    protected GameObjectCache ObjectCache;
    protected GameObjectWrapper MainCamera;

    /// <summary>
    /// Does a new GetComponent lookup on each read, and gives null when the object has no
    /// SpriteRenderer.
    /// </summary>
    protected SpriteRenderer spriteRenderer
    {
        get { return GetComponent<SpriteRenderer>(); }
    }

    protected Animator animator
    {
        get { return GetComponent<Animator>(); }
    }

    /// <summary>
    /// Builds a fresh wrapper on every read.
    /// </summary>
    public GameObjectWrapper GameObjectWrapper
    {
        get { return new GameObjectWrapper(gameObject); }
    }

    protected void Init()
    {
        GlobalData.SetCurrentSceneName();
        ObjectCache = GameObjectCache.Instance;
        MainCamera = new GameObjectWrapper(Camera.main.gameObject);

        // Only the first Init that finds this null instantiates the prefab; later scenes reuse the
        // stored wrapper.
        if (GlobalData.ButtonAudioSource == null)
        {
            // The prefab's DestroyOnLoad keeps it across scenes.
            GameObject buttonAudioSource = Instantiate(GlobalData.ResourceCache["Prefabs/buttonAudioSource"]) as GameObject;
            GlobalData.ButtonAudioSource = new GameObjectWrapper(buttonAudioSource);
        }
    }

    protected virtual void PlayOneShot(AudioClip clip, float volumeScale = 1)
    {
        if (!GlobalData.Mute)
        {
            GlobalData.ButtonAudioSource.AudioSource.PlayOneShot(clip, volumeScale);
        }
    }

    /// <summary>
    /// Keeps where each given object stands, under its name, for the next scene to read, then
    /// loads the level after the delay.
    /// </summary>
    protected void ChangeLevel(string levelName, float delay = 0, List<GameObjectWrapper> objectsToDestroy = null)
    {
        if (objectsToDestroy != null)
        {
            // Each call with a list starts a new bucket and drops the previous one. A call without
            // a list leaves any earlier bucket as it was. Two objects of the same name keep only
            // the later one's info.
            GlobalData.TransitionBucket = new GenericDictionary<string, GameObjectTransitionInfo>();
            foreach (GameObjectWrapper wrapper in objectsToDestroy)
            {
                GlobalData.TransitionBucket[wrapper.Name] = wrapper.TransitionInfo;
            }
        }
        // The load runs as a coroutine on this behaviour once delay seconds have passed.
        StartCoroutine(LoadLevel(levelName, delay));
    }

    private IEnumerator LoadLevel(string levelName, float delay)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel(levelName);
    }

    void UpdateTransitionInfo()
    {
        // Does nothing until ChangeLevel has made a bucket. After that it writes this object's
        // current info under its name, adding an entry if there is none.
        if (GlobalData.TransitionBucket != null)
        {
            GlobalData.TransitionBucket[name] = GameObjectWrapper.TransitionInfo;
        }
    }
}
