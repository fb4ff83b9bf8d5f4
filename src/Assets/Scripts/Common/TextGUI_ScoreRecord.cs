using UnityEngine;

/// <summary>
/// In this class,when the first frame is coming,I will check if there's any score need to be updated@
/// </summary>
public class TextGUI_ScoreRecord : MonoBehaviour {

    private void Awake() {

        SpriteText mSpriteText = gameObject.GetComponent<SpriteText>();

        // The score is read from the shared RecordManager instance,
        // since a new GameHelper would start with a score of 0.
        if (null != mSpriteText) {

            if (null != RecordManager.Instance) {
                mSpriteText.Text = RecordManager.Instance.getCurrentScore().ToString();
            } else {
                mSpriteText.Text = "Something wrong!";
            }
        }

        // Only this component is removed after its single write, so the text is never refreshed
        // afterwards.
        DestroyImmediate(this);
    }
}
