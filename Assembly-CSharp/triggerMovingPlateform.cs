/*
 * Exposes a single direction vector as a public, inspector-editable field.
 */
using UnityEngine;

public class triggerMovingPlateform : MonoBehaviour {

    public Vector3 newDirection;
}
