/*
 * Forwards an inspector-chosen target to the SceneManager found by tag at Start, so Load must be
 * called after Start. None, or any value without a case, loads nothing.
 */
using UnityEngine;

public class SceneLoad : MonoBehaviour {


    SceneManager sm;

    public eScene scene;

    public enum eScene
    {
        None,
        Title,
        Room,
        Door,
    }


	// Use this for initialization
	void Start () {
        // Needs an object tagged SceneManager that carries a SceneManager component, or this line
        // throws.
        sm = GameObject.FindWithTag("SceneManager").GetComponent<SceneManager>();
	
	}
	

	public void Load () {

        switch (scene)
        {
            case eScene.Title:
                sm.LoadTitleScene();
                break;
            case eScene.Room:
                sm.LoadRoomScene();
                break;
            case eScene.Door:
                sm.LoadDoorScene();
                break;
        }
	}
}
