/*
 * At start, moves this object's particle renderer into the Foreground sorting layer.
 */
using UnityEngine;

public class NGUIParticle : MonoBehaviour {
    void Start()
    {

        particleSystem.renderer.sortingLayerName = "Foreground";

    }
}
