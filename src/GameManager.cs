using UnityEngine;

/// <summary>
/// Holds the game's state; the game begins in its Start.
/// </summary>
public class GameManager : MonoBehaviour {
    public static GameManager Instance;

    [Header("Status")]
    public GameState CurState;

    void Awake() {
        Instance = this;
    }
    void Start() {
        CurState = GameState.Start;
    }
}
