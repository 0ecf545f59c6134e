using UnityEngine;

/// <summary>
/// A file that a Wifi source downloads in chunks.
/// </summary>
[System.Serializable]
public class File {
    [Header("Setting")]
    public float Size;

    [Header("Status")]
    public float Downloaded;
    public FileState CurFileState;

    public void Download(float amount) {
        Downloaded += amount;
        CurFileState = Downloaded >= Size ? FileState.FinishDownload : FileState.OnDownloading;
    }
}
