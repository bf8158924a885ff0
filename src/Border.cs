/*
 * Turns any Character entering this trigger by passing it switchVector; other colliders are
 * ignored.
 */
using UnityEngine;

public class Border : MonoBehaviour {

	public Vector2 switchVector;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Character cs = other.GetComponent<Character>();
		if(cs == null) {
			return;
		}
		cs.ChangeDirection(this.switchVector);
	}
}
