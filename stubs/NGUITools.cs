// Stand-in for NGUI's NGUITools: only the call the scripts make.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
