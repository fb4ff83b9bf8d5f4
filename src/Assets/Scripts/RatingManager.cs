/*
 * Shows a store review prompt after selected levels. tryToRating arms a pending request when the
 * finished level's ID is in ratingLevelID. A later autoRating call consumes that request, builds
 * the review link for the free or full build and shows the prompt in the saved language. One
 * instance persists across scene loads.
 */
using UnityEngine;

public class RatingManager : MonoBehaviour {
	// Singleton //
	private static RatingManager instance;
	
	public static RatingManager Instance
	{
		get
		{
			return instance;
		}
		
		private set
		{
			//If it does not already exist, this instance is set as the singleton.
			if(null == instance)
			{
				instance = value;
				DontDestroyOnLoad(value.gameObject);
			}
			
			//If it does already exist, this instance is immediately destroyed.
			else
			{
				DestroyImmediate(value.gameObject);
			}
		}
	}
	// - //

	public int[] ratingLevelID;
	
	// Rate Help Function //
	private bool isDoRating = false;
	/// <summary>
	/// Reading this clears it, so one armed request produces at most one prompt.
	/// </summary>
	private bool IsDoRating { get { if(isDoRating){ isDoRating = false; return true;} return false;}
		set { isDoRating = value;} }

	private void Awake()
	{
		Instance = this;

		if(RecordManager.Instance.readLanguageSetting() == Language.Chinese_Simple){
		}
	}

	/// <summary>
	/// Does nothing when ratingLevelID is null. A matching ID sets the flag, and no call here
	/// clears it, so it stays set until autoRating reads it.
	/// </summary>
	public void tryToRating(int levelID){
		if(ratingLevelID == null){
			return;
		}

		for(int i=0; i < ratingLevelID.Length; i++){
			if(ratingLevelID[i] == levelID){
				isDoRating = true;
			}
		}
	}

	/// <summary>
	/// The flag is read first, which consumes it. A build version other than Free or Full adds no
	/// ID to the link.
	/// </summary>
	public void autoRating(){
		if(IsDoRating){
			string temp = "http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?" + "id=";
			
			switch (VersionManager.Instance.BuildingVersion) {
			case BuildingVesrion.Free:
				temp += "IOS_FREE_APP_ID";
				break;
			case BuildingVesrion.Full:
				temp += "IOS_FULL_APP_ID";
				break;
			}
			
			temp += "&type=Purple+Software";
			AppStore.ShowReviewPrompt(getRatingTitle(), getRatingDescription(), temp);
		}
	}

	/// <summary>
	/// Any language without its own entry falls back to the English title.
	/// </summary>
	private string getRatingTitle(){
		switch(RecordManager.Instance.readLanguageSetting()){
		case Language.Chinese_Simple:
			return "感谢你的游玩！" + "如果为我们留下5颗星的评价，下一关就有机会看到特殊隐藏动画喔！";
		case Language.Chinese_Trandition:
			return "感謝你的遊玩！" + "如果為我們留下5顆星的評價，下一關就有機會看到特殊隱藏動畫喔！";
		case Language.English:
			return "Thank you for playing! If you give us a 5-star comment, you will get a chance to watch the hidden special animation!";
		case Language.French:
			return "Merci d'avoir joué! Donnez-nous une note de 5 étoiles pour avoir une chance de voir l'animation spéciale cachée dans le prochain niveau du jeu!";
		case Language.German:
			return "Danke fürs Spiel! Wenn du das Spiel für 5 Sterne ausgewertet hast, könnte vielleicht die versteckte Animation freigeben.";
		case Language.Japanese:
			return "遊んでくれてありがとう！" + "五つ星の評価をつけて下されれば、次のステージで隠し動画が見れるかもしれませんよ！";
		case Language.Korean:
			return "게임에 참여해 주셔 감사합니다！" + "평가에 5개 별을 남겨주시면  다음 스테이지에서 숨겨진 동영상 감상 기회를 얻을수 있습니다！";
		case Language.Portuguese:
			return "Obrigado por jogar! Se você dá-nos um comentário de 5-estrelas, você vai ter a chance para ver a animação especial!";
		case Language.Spanish:
			return "Gracias por jugar! Si usted nos da un comentario de 5 estrellas, usted tendrá la oportunidad de ver la animación especial!";
		default:
			return "Thank you for playing! If you give us a 5-star comment, you will get a chance to watch the hidden special animation!";
		}
	}
	
	/// <summary>
	/// Every language, including the fallback, gets an empty description.
	/// </summary>
	private string getRatingDescription(){
		switch(RecordManager.Instance.readLanguageSetting()){
		case Language.Chinese_Simple:
			return string.Empty;
		case Language.Chinese_Trandition:
			return string.Empty;
		case Language.English:
			return string.Empty;
		case Language.French:
			return string.Empty;
		case Language.German:
			return string.Empty;
		case Language.Japanese:
			return string.Empty;
		case Language.Korean:
			return string.Empty;
		case Language.Portuguese:
			return string.Empty;
		case Language.Spanish:
			return string.Empty;
		default:
			return string.Empty;
		}
	}
}
