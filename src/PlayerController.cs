using UnityEngine;

/// <summary>
/// The player; its transform is the player's place.
/// </summary>
public class PlayerController : MonoBehaviour {
    public static PlayerController Instance;

    void Awake() {
        Instance = this;
    }
}
