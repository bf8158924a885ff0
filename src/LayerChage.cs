/*
 * On enable, sets the shadow's x scale to -1 or 1 according to shadowReverse; each frame, draws
 * this renderer one sorting order below its parent's.
 */
using UnityEngine;

public class LayerChage : MonoBehaviour {

    public GameObject shadow;
    public bool shadowReverse;
    
    private void OnEnable() {

        if (shadowReverse) {
            shadow.transform.localScale = new Vector2(-1.0f, 1.0f);
        } 
        else {
            shadow.transform.localScale = new Vector2(1.0f, 1.0f);
        }
    }
    void Update() {
        int parentOrder = transform.parent.GetComponent<Renderer>().sortingOrder;
        // For example, a parent at order 5 puts this renderer at 4, so it draws behind the parent.
        GetComponent<Renderer>().sortingOrder = parentOrder - 1;
    }
}
