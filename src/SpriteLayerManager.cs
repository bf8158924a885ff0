/*
 * Sets each registered object's z from its y, so objects placed higher get a larger z. Moving
 * objects are re-layered every frame in Update, while static ones change only when Init or
 * ChangeStaticLayers runs. Registration goes through the static setters, which reach the
 * singleton.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpriteLayerManager : Manager {

	public static SpriteLayerManager Instance {
		get {
			if(instance == null){
				instance = (SpriteLayerManager)FindObjectOfType(typeof(SpriteLayerManager));
				if(instance == null) {
					Debug.LogError("SpriteLayerManager Instance Error");
				}
			}
			return instance;
		}
	}
	protected static SpriteLayerManager instance;
	private const int sortingOffset = 100;
	public List<GameObject> movingObjects = new List<GameObject>();
	public List<GameObject> staticObjects = new List<GameObject>();


	public override void Init(){
		ChangeMovingLayers();
		ChangeStaticLayers();
		OnInitFnished();
	}
	public override bool GetInitFinished(){
		return onInitFinished;
	}
	protected override void OnInitFnished(){
		onInitFinished = true;
		Debug.Log("Initialized SpriteLayerManager");
	}

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		foreach (GameObject obj in movingObjects) {
			if(obj!=null){
				ChangeLayers(obj);
			}
		}
	}


	/// <summary>
	/// Duplicates are not checked, so an object registered twice is re-layered twice.
	/// </summary>
	public static void SetMovingSprite(GameObject go)
	{
		Instance.movingObjects.Add(go);
	}

	public static void SetStaticSprite(GameObject go)
	{
		Instance.staticObjects.Add(go);
	}

	public static void ChangeMovingLayers()
	{
		foreach (GameObject obj in Instance.movingObjects) {
			if(obj!=null){
				ChangeLayers(obj);
			}
		}
	}
	
	public static void ChangeStaticLayers()
	{
		foreach (GameObject obj in Instance.staticObjects) {
			if(obj!=null){
				ChangeLayers(obj);
			}
		}
	}
	
	/// <summary>
	/// Character and BonusCoin objects move themselves, and a Character with param adds its
	/// layerPositionMargin.y; any other object moves its parent, so it needs one. Example: y 1.5
	/// with margin 0.2 gives z 170. Convert.ToInt16 rounds to a whole number and throws once y
	/// times 100 leaves the 16-bit range.
	/// </summary>
	private static void ChangeLayers(GameObject obj)
	{
		Character characterscript = obj.GetComponent<Character>();
		BonusCoin bonuscoinscript = obj.GetComponent<BonusCoin>();
		if(characterscript != null || bonuscoinscript != null){
			float x = obj.transform.position.x;
			float y = obj.transform.position.y;
			float offsetY = 0;
			if(characterscript != null && characterscript.param!=null){
				offsetY = characterscript.param.layerPositionMargin.y;
			}else{
				offsetY = 0;
			}
			float calcY = (y + offsetY) * sortingOffset;
			obj.transform.position = new Vector3(x,y,Convert.ToInt16(calcY));
		}else{
			float x = obj.transform.parent.position.x;
			float y = obj.transform.parent.position.y;
			float calcY = y * sortingOffset;
			obj.transform.parent.position = new Vector3(x,y,Convert.ToInt16(calcY));
		}
	}
	

}
