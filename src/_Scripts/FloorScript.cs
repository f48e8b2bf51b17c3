/*
 * Data-only: a floor's footstep clips and whether running is allowed on it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FloorScript : MonoBehaviour {

    public List<AudioClip> footStepSounds;
    public bool canRun = true;

}
