/*
 * At start, puts this object's particle renderer in the Foreground sorting layer.
 */
using UnityEngine;

public class ParticleLayerSetting : MonoBehaviour {

    void Start()
    {
        particleSystem.renderer.sortingLayerName = "Foreground";
    }
	
}
