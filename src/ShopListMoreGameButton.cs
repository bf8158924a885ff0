using UnityEngine;

public class ShopListMoreGameButton : MonoBehaviour {
    /// <summary>
    /// The ad manager.
    /// </summary>
    private GameObject adMng;

    void Start() {
        // If no object carries the AdManager tag, adMng is null and OnClick throws.
        adMng = GameObject.FindWithTag("AdManager");
    }

    /// <summary>
    /// Raises the click event.
    /// </summary>
    private void OnClick() {
        adMng.GetComponent<AdManager>().ShowGFWall();
    }
}
