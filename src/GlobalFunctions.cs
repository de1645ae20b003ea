/*
 * Exposes a single prefab field, set in the Inspector, and has no behaviour.
 */
using UnityEngine;

public class GlobalFunctions : MonoBehaviour {

	public GameObject readyGoPrefab;
}
