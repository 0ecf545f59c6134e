/// <summary>
/// Shared state enums for world interaction, game phase, win outcome, building visibility and file
/// downloads.
/// </summary>
public enum WorldState {
    Wander,
    Interact,
}

public enum GameState {
    None,
    Start,
    End,
}

public enum WinCondition {
    None,
    Win,
    Lose,
}

public enum BuildingState {
    Show,
    Hide,
}

public enum FileState {
    NotDownloading,
    OnDownloading,
    FinishDownload,
}
