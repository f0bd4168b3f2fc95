using UnityEngine;

/// <summary>
/// The controller that switches scenes, as its scene managers see it: the lifecycle callbacks,
/// the readiness gates, the shared gesture recognizers, the scene roots, the camera and the music
/// flag.
/// </summary>
public interface ITallenorSceneManagerController
{
    // scene manager callbacks
    void OnSceneWillEnter(TallenorSceneManagerBase pSceneManager);
    void OnSceneDidEnter(TallenorSceneManagerBase pSceneManager);
    void OnSceneWillExit(TallenorSceneManagerBase pSceneManager);
    void OnSceneDidExit(TallenorSceneManagerBase pSceneManager);

    // shared gesture recognizers
    TapRecognizer GestureTapRecognizer { get; }
    DragRecognizer GestureDragRecognizer { get; }
    PinchRecognizer GesturePinchRecognizer { get; }
    SwipeRecognizer GestureSwipeRecognizer { get; }
    DragRecognizer GestureTwoFingerDragRecognizer { get; }

    // shared scene objects
    Camera SceneMainCamera { get; }
    Transform SceneContentRootTrans { get; }
    Transform SceneBackgroundRootTrans { get; }
    Transform SceneUIRootTrans { get; }

    // readiness gates
    bool IsReadyForSceneInit { get; }
    bool IsReadyForScenePlay { get; }
    bool IsReadyForSceneExit { get; }

    bool MusicIsOn { get; set; }
}
