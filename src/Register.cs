using UnityEngine;

/// <summary>
/// Marker component that GeneralController.register points at; it has no behaviour of its own.
/// </summary>
public class Register : MonoBehaviour {
}
