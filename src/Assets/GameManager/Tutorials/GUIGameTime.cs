/*
 * Shows the remaining game time as mm:ss on a TextMesh in time-limited modes and destroys itself
 * in all other modes. Start shows the maximum time from LotteryConfig. Update then searches for
 * GameplayOnPlaying every frame until it is found, and afterwards displays max minus elapsed time.
 * It pulses the text's scale during the last seconds and hides the text while a gameplay effect is
 * running.
 */
using UnityEngine;

public class GUIGameTime : MonoBehaviour {

    private GameplayOnPlaying gameplay;
    private TextMesh text;
    /// <summary>
    /// Stays false until GameplayOnPlaying is found; until then the text keeps the value set in
    /// Start.
    /// </summary>
    private bool isInit = false;
    private Vector3 countBackwardsScaleEnlarge = new Vector3(1.1f, 1.1f, 1.1f);
    private Vector3 countBackwardsScaleNarrow = new Vector3(1f, 1f, 1f);

    void Start() {
        if( !needGameTimeText() ){
            this.enabled = false;
            DestroyImmediate( this.gameObject );
        }
        else{
			text = GetComponent<TextMesh>();
			text.text = setupTimeText( (int)LotteryConfig.getMaxGameTime() );
			text.renderer.enabled = true;
		}
    }

    private bool init(){
        gameplay = FindObjectOfType( typeof( GameplayOnPlaying ) ) as GameplayOnPlaying;

        if( gameplay != null ){
            return true;
        }
        return false;
    }

    void Update() {
        if( !isInit ){
            isInit = init();
        }
        else{
            float timeRemaining = gameplay.MaxGameTime - gameplay.ElapsedGameTime;
            text.text = setupTimeText( (int)timeRemaining );
            // Matches only when the whole seconds are 0 to 10. A fractional part above 0.5
            // enlarges the text to 1.1, otherwise it stays at 1: at 7.8 s the text is large, at
            // 7.3 s normal, so it pulses once per second as time counts down.
            for( int i = 0 ; i <= 10 ; i++ ){
                if( (int)timeRemaining == i ){
                    if( timeRemaining - (int)timeRemaining <= 0.5f ){
                        if( text.gameObject.transform.localScale.Equals( countBackwardsScaleEnlarge ) ){
                            text.gameObject.transform.localScale = countBackwardsScaleNarrow;
                        }
                    }
                    else {
                        if( text.gameObject.transform.localScale.Equals( countBackwardsScaleNarrow ) ){
                            text.gameObject.transform.localScale = countBackwardsScaleEnlarge;
                        }
                    }
                }
            }


			// Exact zero means no effect time is active; any other value hides the text.
			if (GameplayHelper.Instance.CurrentEffectTime == 0.0f) {
				text.renderer.enabled = true;
			} else {
				text.renderer.enabled = false;
			}
        }       
    }

    /// <summary>
    /// True for TIME mode, and for LOTTERY mode only with the TIMEPERFECT or TIME_LIMITED lottery
    /// type.
    /// </summary>
    private bool needGameTimeText(){
        if( LevelInfo.Mode == GAME_MODE.TIME ){
            return true;
        }
        else if( LevelInfo.Mode == GAME_MODE.LOTTERY && 
                 ( LevelInfo.Lottery == LOTTERY_TYPE.TIMEPERFECT || LevelInfo.Lottery == LOTTERY_TYPE.TIME_LIMITED ) ){
            return true;
        }
        return false;
    }
    /// <summary>
    /// Splits seconds into minutes and seconds and pads single digits: 125 gives 2 and 5, shown as
    /// "02:05"; 600 gives "10:00".
    /// </summary>
    private string setupTimeText( int seconds ){
        int minute = seconds / 60;
        int sec = seconds - minute * 60;
        string minStr = minute / 10 == 0 ? ( "0" + minute.ToString() ) : minute.ToString();
        string secStr = sec / 10 == 0 ? ( "0" + sec.ToString() ) : sec.ToString();
        return minStr + ":" + secStr;
    }
}
