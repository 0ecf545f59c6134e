/*
 * Turns the player's distance from this object into a signal strength from 0 to 5 and drives a
 * timed file download. Each frame during GameState.Start, CheckDistance stores the band in Index
 * and fires that band's SignalEvent, and listeners such as WifiImage read Index back.
 * StartDownload is a coroutine that feeds a randomly varied speed into File.Download once per
 * second until the file reports FinishDownload.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class Wifi : MonoBehaviour {
    [Header("Setting")]
    public float wifiRadius = 10f;
    public float DownloadSpeed = 8f;
    private readonly float deviation = 2f;
    /// <summary>
    /// Band edges as fractions of wifiRadius, from 0.5 (innermost) to 1.5 (outer edge of any
    /// signal).
    /// </summary>
    private const float SIGNAL_ONE_MULTIPLIER = 0.5f;
    private const float SIGNAL_TWO_MULTIPLIER = 0.75f;
    private const float SIGNAL_THREE_MULTIPLIER = 1f;
    private const float SIGNAL_FOUR_MULTIPLIER = 1.25f;
    private const float SIGNAL_FIVE_MULTIPLIER = 1.5f;

    [Header("Reference")]
    public TutorialHandler _TutorialHandler;
    public SignalEvent OnFirstBarEnter; 
    public SignalEvent OnSecondBarEnter;
    public SignalEvent OnThirdBarEnter;
    public SignalEvent OnForthBarEnter;
    public SignalEvent OnFifthBarEnter;
    /// <summary>
    /// Bar count, 0 outside every band; written by CheckDistance and read by WifiImage.SetSprite.
    /// </summary>
    public int Index;

    [Header("Status")]
    private Transform target;
    private float playerDistance;

    // References
    private GameManager gameManager;
    /// <summary>
    /// PlayerController.Instance must be set by now, since CheckDistance reads target every frame.
    /// </summary>
    void Start() {
        target = PlayerController.Instance.transform;
        gameManager = GameManager.Instance;
    }
    void Update() {
        if(gameManager && gameManager.CurState == GameState.Start) {
            if (enabled)
                CheckDistance();
        }
    }

    /// <summary>
    /// Draws the five band edges in the editor so the ranges used by CheckDistance can be tuned
    /// visually.
    /// </summary>
    void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, wifiRadius * SIGNAL_ONE_MULTIPLIER);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, wifiRadius * SIGNAL_TWO_MULTIPLIER);
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, wifiRadius * SIGNAL_THREE_MULTIPLIER);
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, wifiRadius * SIGNAL_FOUR_MULTIPLIER);
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, wifiRadius * SIGNAL_FIVE_MULTIPLIER);
    }

    /// <summary>
    /// With wifiRadius 10 the bands are fifth below 5, fourth 5 to 7.5, third 7.5 to 10, second 10
    /// to 12.5 and first 12.5 to 15. Comparisons are strict, so at most one band matches, and a
    /// distance exactly on an edge, such as 10, matches none. Events fire on every frame spent
    /// inside a band, not only on entry.
    /// </summary>
    void CheckDistance() {
        playerDistance = Vector3.Distance(transform.position, target.position);
        bool isAnySignal = false;

        if (playerDistance < wifiRadius * SIGNAL_FIVE_MULTIPLIER && playerDistance > wifiRadius * SIGNAL_FOUR_MULTIPLIER) {
            Debug.Log("First Bar");
            isAnySignal = true;
            Index = 1;
            OnFirstBarEnter.Invoke();
            // With a tutorial handler assigned, listeners added in code are dropped after the
            // first call, so they respond only once.
            if (_TutorialHandler != null) {
                OnFirstBarEnter.RemoveAllListeners();
            }
        }
        if (playerDistance < wifiRadius * SIGNAL_FOUR_MULTIPLIER && playerDistance > wifiRadius) {
            Debug.Log("Second Bar");
            isAnySignal = true;
            Index = 2;
            OnSecondBarEnter.Invoke();

            if (_TutorialHandler != null) {
                OnSecondBarEnter.RemoveAllListeners();
            }
        }
        if (playerDistance < wifiRadius && playerDistance > wifiRadius * SIGNAL_TWO_MULTIPLIER) {
            Debug.Log("Third Bar");
            isAnySignal = true;
            Index = 3;
            OnThirdBarEnter.Invoke();

            if (_TutorialHandler != null) {
                OnThirdBarEnter.RemoveAllListeners();
            }
        }
        if (playerDistance < wifiRadius * SIGNAL_TWO_MULTIPLIER && playerDistance > wifiRadius * SIGNAL_ONE_MULTIPLIER) {
            Debug.Log("Forth Bar");
            isAnySignal = true;
            Index = 4;
            OnForthBarEnter.Invoke();
            if (_TutorialHandler != null) {
                OnForthBarEnter.RemoveAllListeners();
            }
        }
        if (playerDistance < wifiRadius * SIGNAL_ONE_MULTIPLIER) {
            Debug.Log("Fifth Bar");
            isAnySignal = true;
            Index = 5;
            OnFifthBarEnter.Invoke();
            if (_TutorialHandler != null) {
                OnFifthBarEnter.RemoveAllListeners();
            }
        }

        // Index drops to 0 before OnThirdBarEnter fires, so a listener reading Index sees 0.
        if (isAnySignal == false) {
            Index = 0;
            OnThirdBarEnter.Invoke();
        }
    }

    /// <summary>
    /// Run it with StartCoroutine. Download is called once immediately, then once per second with a
    /// fresh speed. The loop ends on the step where the file reaches FinishDownload, with no
    /// further wait.
    /// </summary>
    public IEnumerator StartDownload(File file) {
        while (true) {
            float deviatedDownloadSpeed = GetDeviatedDownloadSpeed();
            Debug.Log("Download Speed: " + deviatedDownloadSpeed);
            file.Download(deviatedDownloadSpeed);
            
            if(file.CurFileState == FileState.FinishDownload) {
                yield break;
            }

            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// With DownloadSpeed 8 and deviation 2, the result lies between 6 and 10.
    /// </summary>
    private float GetDeviatedDownloadSpeed() {
        return Random.Range(DownloadSpeed - deviation, DownloadSpeed + deviation);
    }
}
