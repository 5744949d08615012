/*
 * Asset holding per-level countdown lengths and objective strings, both indexed by level number.
 */
using UnityEngine;


[CreateAssetMenu()]
public class CymeVoStudio : ScriptableObject {

	public static CymeVoStudio instance;
    
	//Level Timeing--------
	public int[] levelTimes;

	//Objectives-------------
	public string[] levelObjectives;

}
