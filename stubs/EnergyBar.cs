// Stand-in for Energy Bar Toolkit's EnergyBar: it holds the bar's fill and draws nothing.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
	public float ValueF;
}
