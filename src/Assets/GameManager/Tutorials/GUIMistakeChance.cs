/*
 * Removes its GameObject at Start in PERFECT mode, and in LOTTERY mode with the PERFECT or
 * TIMEPERFECT lottery type; in all other cases it stays.
 */
using UnityEngine;

public class GUIMistakeChance : MonoBehaviour {

    void Start() {
        if( LevelInfo.Mode == GAME_MODE.LOTTERY ){
            if( LevelInfo.Lottery == LOTTERY_TYPE.TIMEPERFECT || LevelInfo.Lottery == LOTTERY_TYPE.PERFECT ){
                DestroyImmediate( this.gameObject );
            }
        }
        if( LevelInfo.Mode == GAME_MODE.PERFECT ){
            DestroyImmediate( this.gameObject );
        }
    }
}
