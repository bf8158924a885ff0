/*
 * Holds the table of scene names and runs fade transitions with an NGUI panel. Start fades the
 * panel from opaque to clear, and each Load method fades it back to opaque and then loads the
 * named scene asynchronously. Awake fills the static name table, so Load calls must come after
 * Awake. A lazily found singleton exposes the component, and Init marks the manager finished
 * immediately.
 */
using UnityEngine;
using System.Collections;

public class SceneManager : Manager {

    public UIPanel fade;


    protected static SceneManager instance;
    
    public static SceneManager Instance {
		get {
						if(instance == null) {
							// Finds the first SceneManager in the loaded scenes, and logs an error
							// and returns null if there is none.
							instance = GameObject.FindObjectOfType( typeof(SceneManager) ) as SceneManager;
							if(instance == null) {
								Debug.LogError ( "SceneManager Instance Error" );
							}
						}
						return instance;
				}
	}


    public enum eScene:int
    {
        Title,
        Game,
        Door,
        Shop,
        Note,
        CoinShop,
        Max,
    }

    /// <summary>
    /// Indexed by eScene and sized to Max, so Max itself has no name.
    /// </summary>
    public static string[] Scene;

    public override void Init()
    {
        OnInitFnished();
    }

    public override bool GetInitFinished()
    {
        return onInitFinished;
    }

    protected override void OnInitFnished()
    {
        onInitFinished = true;

        Debug.Log("Initialized SceneManager");
    }

    void Awake()
    {
        InitSceneName();
    }
    
    void Start()
    {
        StartCoroutine(FadeIn());
    }

    void InitSceneName()
    {
        Scene = new string[(int)eScene.Max];
        Scene[(int)eScene.Title] = "Title";
        Scene[(int)eScene.Game] = "Game";
        Scene[(int)eScene.Door] = "Door";
        Scene[(int)eScene.Shop] = "Shop";
        Scene[(int)eScene.Note] = "Note";
        Scene[(int)eScene.CoinShop] = "CoinShop";
    }


    public void LoadRoomScene () {

        // Takes the UIButton and ButtonPlaySE components off this object before the fade starts.
        Destroy(GetComponent<UIButton>());
        Destroy(GetComponent<ButtonPlaySE>());
        TrackEventManager.Instance.PlayGame();
        StartCoroutine(FadeOutAndScene(Scene[(int)eScene.Game]));
	}

    public void LoadTitleScene () {

        Destroy(GetComponent<UIButton>());
        Destroy(GetComponent<ButtonPlaySE>());
        TrackEventManager.Instance.PlayGame();
        StartCoroutine(FadeOutAndScene(Scene[(int)eScene.Title]));
    }

    public void LoadDoorScene() {


        SoundManager.Instance.StopBGM();
        StartCoroutine(FadeOutAndScene(Scene[(int)eScene.Door]));
    }
    public void LoadShopScene()
    {
        SoundManager.Instance.StopBGM();
        StartCoroutine(FadeOutAndScene(Scene[(int)eScene.Shop]));
    }

    public void LoadCoinShopScene()
    {
        SoundManager.Instance.StopBGM();
        StartCoroutine(FadeOutAndScene(Scene[(int)eScene.CoinShop]));
    }
    
    public void LoadNoteScene()
    {
        
        StartCoroutine(FadeOutAndScene(Scene[(int)eScene.Note]));
    }


    public IEnumerator FadeOutAndScene(string scene)
    {

        fade.gameObject.SetActive(true);

        fade.alpha = 0;
        // Adds three times the unscaled frame delta each frame, so the fade takes about a third of
        // a second; at 60 fps that is roughly 0.05 per frame, or 20 frames.
        while (fade.alpha < 1f) {
            fade.alpha = Mathf.Clamp01( fade.alpha + RealTime.deltaTime * 3f);
            yield return null;
        }

        // The load starts only once the panel is fully opaque, and the panel is left active.
        Application.LoadLevelAsync(scene);
        
    }
    
    public IEnumerator FadeIn()
    {

        fade.gameObject.SetActive(true);

        fade.alpha = 1f;
        while (fade.alpha > 0) {
            // Mirrors the fade-out, taking about a third of a second from opaque to clear.
            fade.alpha = Mathf.Clamp01( fade.alpha - RealTime.deltaTime * 3f);
            yield return null;
        }
        
        // Deactivated once transparent so the full-screen panel no longer stays active.
        fade.gameObject.SetActive(false);

    }
    
    
}
