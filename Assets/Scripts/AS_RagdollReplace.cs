/*
 * Holds a single Transform reference, LootAtObject, and has no behaviour.
 */
using UnityEngine;

public class AS_RagdollReplace : MonoBehaviour {
	public Transform LootAtObject;
}
