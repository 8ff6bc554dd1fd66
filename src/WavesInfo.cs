using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode] //Wave Info Script start execute in the editor
public class WavesInfo : MonoBehaviour {
	/// <summary>
	/// One entry per wave, indexed by wave order; each value is a timeout before that wave starts.
	/// </summary>
	public List<float> wavesTimeouts = new List<float> ();	//default timeout before a new wave
}
