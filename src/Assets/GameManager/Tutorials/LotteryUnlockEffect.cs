/*
 * Animates the mode buttons, which are found by name, to reveal the lottery button. Start attaches
 * the lottery prefab under the lottery button, enables its collider, shrinks it to zero, and
 * computes per-second scale rates. Update then runs a step machine. Step 0 shrinks the easy,
 * normal and hard buttons over 1.5 s, snaps them to zero and moves them. Step 1 grows all four
 * buttons to one over 0.5 s, and any later step removes this component. All four named objects
 * must exist or Start fails.
 */
using UnityEngine;

public class LotteryUnlockEffect : MonoBehaviour {

    private GameObject easyIcon;
    private GameObject normalIcon;
    private GameObject hardIcon;
    private GameObject lotteryIcon;
    /// <summary>
    /// Both timers are counted down in place and also set the length of their stage.
    /// </summary>
    private float timeToBecomeSmall = 1.5f;
    private float timeToBecomeBig = 0.5f;
    private Vector3 deltaScaleToBecomeSmallPerSecond;
    private Vector3 deltaScaleToBecomeBigPerSecond;
    private int step;

    void Start() {
        easyIcon = GameObject.Find( "Btn_Modes_Easy" );
        normalIcon = GameObject.Find( "Btn_Modes_Normal" );
        hardIcon = GameObject.Find( "Btn_Modes_Hard" );
        lotteryIcon = GameObject.Find( "Btn_Modes_Lottery" );
        string path = "Prefab/ModeStatus/Btn_Mo_Lottery";
        createGameObjectWithTransformAndOffset( path, lotteryIcon.transform, 0, 0, 0 );
        lotteryIcon.collider.enabled = true;
        lotteryIcon.transform.localScale = Vector3.zero;
        // The rate is 1 / 1.5, about 0.667 per second, so an icon at scale one reaches zero after
        // 1.5 s of frames.
        float deltaScale = 1f / timeToBecomeSmall;
        deltaScaleToBecomeSmallPerSecond = new Vector3( deltaScale, deltaScale, deltaScale );
        deltaScale = 1f / timeToBecomeBig;
        deltaScaleToBecomeBigPerSecond = new Vector3( deltaScale, deltaScale, deltaScale );
    }

    void Update() {
        switch( step ){
            case 0:
                becomeSmall();
                break;
            case 1:
                becomeBig();
                break;
            default:
                // Removes only this component; the buttons and the attached prefab stay.
                DestroyImmediate( this );
                break;
        }
    }

    private void becomeSmall() {
        if( timeToBecomeSmall > 0 ){
            easyIcon.transform.localScale -= Time.deltaTime * deltaScaleToBecomeSmallPerSecond;
            normalIcon.transform.localScale -= Time.deltaTime * deltaScaleToBecomeSmallPerSecond;
            hardIcon.transform.localScale -= Time.deltaTime * deltaScaleToBecomeSmallPerSecond;
            timeToBecomeSmall -= Time.deltaTime;
        }
        else{
            // The timer can overshoot slightly, so scales are snapped to an exact zero here.
            easyIcon.transform.localScale = Vector3.zero;
            normalIcon.transform.localScale = Vector3.zero;
            hardIcon.transform.localScale = Vector3.zero;
            // Moving the buttons while their scale is zero hides the jump to their new layout.
            easyIcon.transform.position = new Vector3( -120, 90, 10 );
            normalIcon.transform.position = new Vector3( 120, 90, 10 );
            hardIcon.transform.position = new Vector3( -120, -140, 10 );
            step ++ ;
        }
    }

    private void becomeBig() {
        if( timeToBecomeBig > 0 ){
            easyIcon.transform.localScale += Time.deltaTime * deltaScaleToBecomeBigPerSecond;
            normalIcon.transform.localScale += Time.deltaTime * deltaScaleToBecomeBigPerSecond;
            hardIcon.transform.localScale += Time.deltaTime * deltaScaleToBecomeBigPerSecond;
            // The lottery icon starts at zero, so it grows to about one over the same 0.5 s that
            // restores the other three.
            lotteryIcon.transform.localScale += Time.deltaTime * deltaScaleToBecomeBigPerSecond;
            timeToBecomeBig -= Time.deltaTime;
        }
        else{
            easyIcon.transform.localScale = Vector3.one;
            normalIcon.transform.localScale = Vector3.one;
            hardIcon.transform.localScale = Vector3.one;
            lotteryIcon.transform.localScale = Vector3.one;
            step ++ ;
        }
    }

    private void createGameObjectWithTransformAndOffset( string path, Transform target, float offsetX, float offsetY, float offsetZ ) {
        GameObject go = Resources.Load( path, typeof( GameObject ) ) as GameObject;
        go = Instantiate( go ) as GameObject;
        go.transform.parent = target;
        // The clone is placed on the target first, and Translate then shifts it by the offsets
        // along its own axes.
        go.transform.position = target.position;
        go.transform.Translate( offsetX, offsetY, offsetZ );
    }
}
