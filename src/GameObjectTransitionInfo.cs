/*
 * Copies a wrapped object's name, position, sprite name and animator enabled state into plain
 * fields; the empty constructor lets callers fill them by hand.
 */
using Assets.Scripts.Models;
using UnityEngine;

public class GameObjectTransitionInfo
{
    public string Name;
    public Vector3 Position;
    public string SpriteName;
    public bool IsAnimatorEnabled;

    public GameObjectTransitionInfo()
    {
        
    }

    public GameObjectTransitionInfo(GameObjectWrapper wrapper)
    {
        Name = wrapper.GameObject.name;
        Position = wrapper.Transform.position;
        // Without a renderer or sprite, SpriteName stays null, and without an animator,
        // IsAnimatorEnabled stays false.
        if (wrapper.SpriteRenderer != null && wrapper.SpriteRenderer.sprite != null)
        {
            SpriteName = wrapper.SpriteRenderer.sprite.name;
        }
        if (wrapper.Animator != null)
        {
            IsAnimatorEnabled = wrapper.Animator.enabled;
        }
    }
}
