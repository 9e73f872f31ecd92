using UnityEngine;

public class AnimationSpeedControl: MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
        foreach (AnimationState anim in animation) {
            // Reapplied each frame, so every state plays at quarter speed.
            anim.speed = 0.25f;
        }
	}
    }
