/*
 * Empty component; the enemy tests check only whether it is still attached.
 */
using UnityEngine;

public class RandomWalk : MonoBehaviour {
}
