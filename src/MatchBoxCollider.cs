/*
 * An empty component marked to run in edit mode. It adds no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class MatchBoxCollider : MonoBehaviour {
}
