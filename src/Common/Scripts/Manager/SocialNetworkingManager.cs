/*
 * Holds the game's Facebook settings and login flag, and turns share requests into calls on the
 * Teldatia Facebook manager and the Facebook plugin. Awake registers the first instance as a
 * scene-persistent singleton. Start then picks the app id for the current build and subscribes to
 * the listener's init, login-failure and logout events, which drive IsLogin. logIn must run after
 * Start, because it sends whatever FB_AppID holds at that moment. Post text comes from the stored
 * language setting, with English as the fallback for languages that have no case.
 */
using UnityEngine;
using System;

public class SocialNetworkingManager : MonoBehaviour 
{
    /// <summary>
    /// Changed only by the listener events subscribed in Start: an init response sets it, and a
    /// failed login or a logout clears it.
    /// </summary>
    bool isLogin = false;
    public bool IsLogin
    {get{return isLogin;}}

    private static SocialNetworkingManager instance;
    public static SocialNetworkingManager Instance
    {
        get
        { return instance; }
        // Awake sends every new instance here. The first one is kept and marked to survive scene
        // loads, and any later duplicate has its whole GameObject destroyed at once, so only one
        // manager exists across scenes.
        private set
        {
            if (null == instance)
             {
                instance = value;
                DontDestroyOnLoad(instance.gameObject);
             }
            else
            { DestroyImmediate(value.gameObject); }
        }
    }

    /// <summary>
    /// Per-build app ids set in the Inspector; Start copies exactly one of them into FB_AppID.
    /// </summary>
    public string fullFbId = string.Empty;
    public string freeFbId = string.Empty;
    public string androidFbId = string.Empty;
    string FB_AppID = string.Empty;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        switch (VersionManager.Instance.BuildingVersion)
        {
            case BuildingVesrion.Android: this.FB_AppID = this.androidFbId; break;
            case BuildingVesrion.Free: this.FB_AppID = this.freeFbId; break;
            case BuildingVesrion.Full: this.FB_AppID = this.fullFbId; break;
            // Any other build version leaves FB_AppID empty.
            default: break;
        }

        // The handlers are anonymous delegates on static events, so nothing here can unsubscribe
        // them later.
        TeldatiaFacebookListener.OnFBInitRespons += delegate()
        {
            this.isLogin = true;
        };

        TeldatiaFacebookListener.OnLogInFailedRespons += delegate(string error)
        {
            this.isLogin = false;
        };

        TeldatiaFacebookListener.OnLogOutRespons += delegate()
        {
            this.isLogin = false;
        };
    }

    public void logIn()
    {
        // The two permission flags are combined bitwise into a single argument.
        TeldatiaFacebookManager.Instance.InitFacebook(this.FB_AppID, FBTool.AppPermission.publish_stream | FBTool.AppPermission.offline_access);
    }

    public void logOut()
    {
        TeldatiaFacebookManager.Instance.LogOut();
    }

    public void postMessage(
        Action<string /*FB response string*/, object /*extra object*/> completionPostImageHandler = null
            )
    {

        // Fills every post field. Message and name share the localized title, and the unused
        // fields are set explicitly to empty strings.
        TeldatiaFacebookPost msg = new TeldatiaFacebookPost();

        msg.message = this.getPostTitle();
        msg.link = "http://games.example/?id=8";
        msg.picture = "http://downloads.example/app/temp/ohcube.png";
        msg.name = this.getPostTitle();
        msg.caption = string.Empty;
        msg.description = string.Empty;
        msg.actionsName = string.Empty;
        msg.actionslink = string.Empty;

        TeldatiaFacebookManager.Instance.PostMessage(msg);
    }

    public void postImage(Texture2D tex, 
        Action<string /*FB response string*/, object /*extra object*/> completionPostImageHandler = null)
    {
        // Encodes the texture as JPEG at quality 75 before the upload.
        JPGEncoder encoder = new JPGEncoder(tex, 75f);
        encoder.doEncoding();
        byte[] bytes = encoder.GetBytes();

        Facebook.instance.postImage(
            bytes,
            this.getPostTitle(),
            completionPostImageHandler);

        // The texture is destroyed after the upload call, so callers must not use it afterwards.
        Destroy (tex);
    }

    /// <summary>
    /// Returns the localized prompt shown before posting, chosen from the stored language;
    /// languages without a case get the English text.
    /// </summary>
    public string getAlertPromptBeforePostMessage()
    {
        switch (RecordManager.Instance.readLanguageSetting())
        {
            case Language.Chinese_Simple: return "留言在Facebook上，有机会获得隐藏动画哦！";
            case Language.Chinese_Trandition: return "留言在Facebook，有機會獲得隱藏動畫哦！";
            case Language.English: return "Post a message on Facebook wall, you will get a chance to have the hidden special animation!";
            case Language.French: return "Laissez un message sur le mur de Facebook et tendez votre chance d'avoir une animation spéciale cachée!";
            case Language.German: return "Posten Sie eine Nachricht auf Facebook-Pinnwand und dann bekommen Sie die Chance, eine versteckte Animation zu gewinnen!";
            case Language.Japanese: return "Facebook に投稿すると、おまけアニメを見られるかも！";
            case Language.Korean: return "Facebook 에서 댓글을 남기면 숨겨진 애니메이션을 획득 할 기회가 있습니다.";
            case Language.Portuguese: return "Deixe uma mensagem em Facebook, tem oportunidade a ganhar animação escondida!";
            case Language.Spanish: return "Publicar un mensaje en el muro de Facebook, usted tendrá la oportunidad de obtener la animación especial escondido!";
            default: return "Post a message on Facebook wall, you will get a chance to have the hidden special animation!";
        }
    }

    /// <summary>
    /// Uses the same language lookup as the prompt; the result serves as both the message and the
    /// name of a post.
    /// </summary>
    private string getPostTitle()
    {
        switch (RecordManager.Instance.readLanguageSetting())
        {
            case Language.Chinese_Simple: return "全新 3D 益智游戏 Oh! Cube，免费下载！";
            case Language.Chinese_Trandition: return "全新 3D 益智遊戲 Oh! Cube，免費下載！";
            case Language.English: return "New innovative 3D brain game Oh! Cube, download for FREE!";
            case Language.French: return "Nouveau jeu de réflexion innovant en 3D Oh! Cube, téléchargez maintenant gratuitement!";
            case Language.German: return "Ganz neue 3D-Denkspiel Oh! Cube, kostenlos runterladen!";
            case Language.Japanese: return "最新 3D パズルニューゲーム Oh! Cube 発行！ ダウンロード無料！";
            case Language.Korean: return "새로운 퍼즐게임 Oh! Cube 무료 다운!";
            case Language.Portuguese: return "O novo jogo enigma de 3D Oh! Cube, download gratuito!";
            case Language.Spanish: return "Nuevo juego de cerebro 3D Oh! Cube. Descarguen gratis!";
            default: return "New innovative 3D brain game Oh! Cube, download for FREE!";
        }
    }
}
