/*
 * Empty component; the scene and tests use only its enabled flag.
 */
using UnityEngine;

public class AttackOnPlayer : MonoBehaviour {
}
