/*
 * A MonoBehaviour with an empty body; the Wifi tests assign one to a Wifi's _TutorialHandler.
 */
using UnityEngine;

public class TutorialHandler : MonoBehaviour {
}
