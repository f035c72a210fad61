using UnityEngine;

public class DepthScript : MonoBehaviour {

    public int Depth;

	// Use this for initialization
	void Awake () {
        // Adds Depth to this renderer's material render queue once, in Awake.
        renderer.material.renderQueue += Depth;
	}
	
}
