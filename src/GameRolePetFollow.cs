using UnityEngine;

/// <summary>
/// Keeps the pet at followOffset from the main character.
/// </summary>
public class GameRolePetFollow : MonoBehaviour
{
    /// <summary>
    /// In world space, from the main character's position.
    /// </summary>
    public Vector3 followOffset = Vector3.zero;

    private void LateUpdate()
    {
        // After the character has moved this frame.
        GameMainController controller = GameMainController.SharedController;
        if (controller == null || controller.SceneCharacterTrans == null)
        {
            return;
        }
        transform.position = controller.SceneCharacterTrans.position + followOffset;
    }
}
