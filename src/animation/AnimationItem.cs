/*
 * Unity component holding an animation clip with its wrap mode and fade length.
 */
using UnityEngine;

public class AnimationItem : MonoBehaviour {
    public AnimationClip clip = null;
    public WrapMode wrapMode;
    public float fadeLength;
}
