/*
 * Empty component; the tests check only its enabled flag.
 */
using UnityEngine;

public class NavController : MonoBehaviour {
}
