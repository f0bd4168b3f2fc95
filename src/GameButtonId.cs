using UnityEngine;

/// <summary>
/// Identifies a game button (GameUISpriteIDButton.buttonId, GameUISwitchSpriteIDButton.buttonId);
/// prefabs name the value, and each scene manager switches on it when a button is clicked.
/// </summary>
public enum GameButtonId
{
    // common
    Common_Back,
    Common_Next,
    Common_Shoot,
    // main
    Main_Start,
    Main_Music,
    Main_ForParents,
    Main_Contest,
    Main_Facebook,
    Main_MoreGame,
    // dress
    Dress_Random,
    Dress_Store,
    Dress_ImagePhoto,
    Dress_CameraPhoto,
    Dress_Wedding,
    // photo
    Photo_Effect,
    Photo_ModeSwitch,
    Photo_CameraSwitch,
    Photo_ImageAlbum,
    Photo_ImagePrev,
    Photo_ImageNext,
    // store
    Store_Restore,
    // wedding
    Wedding_Replay,
}
