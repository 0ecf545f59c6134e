/*
 * A UnityEvent subclass, marked serializable, that adds no members of its own.
 */
using UnityEngine.Events;

[System.Serializable]
public class SignalEvent : UnityEvent {
}
