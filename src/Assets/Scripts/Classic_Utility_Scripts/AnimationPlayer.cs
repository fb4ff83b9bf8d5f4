/*
 * Plays the AnimationItem components on the same object one after another. Start adds an Animation
 * component if none exists and registers a copy of each item's clip with that item's wrap mode. It
 * then cross-fades to the first clip. Update counts timeToFade down and cross-fades to the next
 * item when it expires. When a non-looping last item expires, final removes the items, the
 * Animation component and this player; a looping item holds the sequence on itself.
 */
using UnityEngine;

public class AnimationPlayer : MonoBehaviour {

    private const float defaultMagicFadeValue = 0.6f;

    public float magicFadeValue = 0.5f;
    public bool GUIDebug;

    private AnimationItem[] list;
    private int listIndex;
    private int listLength;
    private float timeToFade;


    void Start() {
        list = gameObject.GetComponents<AnimationItem>();
        if( list.Length > 0 ){
            if( null == animation ){
                gameObject.AddComponent<Animation>();
            }

            foreach( AnimationItem item in list ){
                // A clip already registered under the same name is kept, so the item's wrap mode
                // is not applied to it.
                if( null == animation.GetClip( item.clip.name ) ){
                    AnimationClip clip = Instantiate( item.clip ) as AnimationClip;
                    clip.name = item.clip.name;
                    clip.wrapMode = item.wrapMode;
                    animation.AddClip( clip, clip.name );
                }
            }

            listIndex = 0;
            listLength = list.Length;
            // A 2 s clip with magicFadeValue 0.5 starts fading to the next item after 1 s.
            timeToFade = autoTimeToFade( list[listIndex].clip.length );
            animation.CrossFade( list[listIndex].clip.name, list[listIndex].fadeLength );
        }
        else{
            // With no items, the player removes any Animation component and itself; Update never
            // runs.
            final();
        }
    }

    void Update() {
        // While the current item loops, the countdown is frozen and the sequence stays on that
        // item.
        if( list[listIndex].wrapMode != WrapMode.Loop ){
            if( timeToFade <= 0 ){
                listIndex ++ ;
                if( listIndex < listLength ){ 
                    timeToFade = autoTimeToFade( list[listIndex].clip.length );
                    animation.enabled = true;
                    animation.wrapMode = list[listIndex].wrapMode;
                    animation.CrossFade( list[listIndex].clip.name, list[listIndex].fadeLength );
                }
                else if( list[listLength-1].wrapMode != WrapMode.Loop ){  
                    final();
                }
                else{
                    listIndex -- ;
                }
            }
            timeToFade -= Time.deltaTime;
        }
    }

    private void final() {
        if( list.Length > 0 ){
            foreach( AnimationItem item in list ){
                DestroyImmediate( item );
            }
        }

        if( animation != null ){
            DestroyImmediate( animation );
        }

        DestroyImmediate( this );
    }

    /// <summary>
    /// Only values strictly between 0 and 1 are used; 0, 1 and anything outside that range fall
    /// back to 0.6.
    /// </summary>
    private float autoTimeToFade( float clipLength ) {
        float usedMagicFadeValue = magicFadeValue < 1f && magicFadeValue > 0f ? 
            magicFadeValue : defaultMagicFadeValue;
        return clipLength * usedMagicFadeValue;
    }
}
