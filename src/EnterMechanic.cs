using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Sits on a building; raises OnExitEvent when the player leaves the building's trigger.
/// </summary>
public class EnterMechanic : MonoBehaviour {
    [Header("Reference")]
    public UnityEvent OnExitEvent;

    void OnTriggerExit(Collider other) {
        if (other.GetComponent<PlayerController>() != null) {
            OnExitEvent.Invoke();
        }
    }
}
