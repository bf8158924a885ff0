/*
 * Draws an in-game debug overlay with immediate-mode GUI that edits save data for coins, level,
 * rubbish placement, friend timing, endings and collected notes, and that shows the frame rate.
 * OnGUI draws nothing unless the debugger flag is set, and then it picks one page from the mode
 * field. In None only an opening button is drawn; it switches to Menu, whose buttons switch to the
 * other pages, and every page draws a Close button that returns to None. Opening the menu turns
 * off InputManager input and the room menu buttons, and DrawCloseButon turns them back on, so the
 * two must stay paired.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Debugger : MonoBehaviour
{
    #region variables

    /// <summary>
    /// Cached singleton, filled on first use of Instance.
    /// </summary>
    protected static Debugger instance;

    /// <summary>
    /// Master switch for the whole overlay; the menu's Dbugger Close button clears it.
    /// </summary>
    public bool debugger;

    /// <summary>
    /// Selects which page OnGUI draws; None shows only the button that opens the menu.
    /// </summary>
    public enum DebugMenu{
        Menu,
        Coin,
        Level,
        Rubbish,
        Friend,
        Ending,
        Note,
        Stats,
        None
    }

    /// <summary>
    /// Declaration order matters: CheckLevelUp walks these values in order and uses each position
    /// as an index into the exp arrays, so BasicExp maps to slot 0.
    /// </summary>
    public enum expType
    {
        BasicExp,
        CreativityExp,
        PhysicalExp,
        PoliticExp,
        SmartExp,
        SocialExp,
        None
    }

    private enum skillType
    {
        Creativity,
        Physical,
        Politic,
        Smart,
        Social
    }

    /// <summary>
    /// Starts at None, so only the opening button is drawn until it is pressed.
    /// </summary>
    public DebugMenu mode = DebugMenu.None;
    /// <summary>
    /// Kept as text because it backs a text field; while it parses, it is clamped to the range 0 to
    /// rubbishCount.
    /// </summary>
    private string generateRubbishID = "0";
    /// <summary>
    /// Clamped the same way to 0 to rubbishPositionCount, then used as an index into the saved
    /// generated-rubbish array.
    /// </summary>
    private string positionID ="0";
    /// <summary>
    /// Upper bound for the rubbish id entered on the Rubbish page.
    /// </summary>
    private int rubbishCount = 45;
    /// <summary>
    /// Upper bound for the position index entered on the Rubbish page.
    /// </summary>
    private int rubbishPositionCount = 19;



    /// <summary>
    /// Copy of the saved coin count for the label, read when the page opens and again after each
    /// change.
    /// </summary>
    private int currentCoins;
	/// <summary>
	/// Copy of the saved current state id shown on the Level page, refreshed when the page opens
	/// and after each Level + 1.
	/// </summary>
	private int	currentStatueID;
    /// <summary>
    /// Local toggle that starts false and is never read back from MiniGameManager, so the label
    /// shows only what this page last set.
    /// </summary>
    private bool isEarlyComeFriend;
    /// <summary>
    /// Cycles through 100, 200 and so on up to maxEndingStateID, and wraps back to 100.
    /// </summary>
    private int endingStateID=100;
    private int maxEndingStateID = 1000;
    /// <summary>
    /// Label text, replaced with the chosen state's charObject whenever Change or SetExp runs.
    /// </summary>
    private string stateName = "Gaten";
    /// <summary>
    /// Per-slot deltas that SetExp fills and the Set Ending button passes to AddExps.
    /// </summary>
    private int[] addExps;
    private bool allNoteOpen;
    /// <summary>
    /// Last sampled rate, held between samples so the label does not flicker every call.
    /// </summary>
    private int currentFrameRate;
    /// <summary>
    /// Counts OnGUI calls since the last sample, not frames, because Unity can call OnGUI more than
    /// once per frame.
    /// </summary>
    private int frameConter;
    /// <summary>
    /// The rate is resampled after this many calls have been counted.
    /// </summary>
    private int frameRefreshCount = 30;

    #endregion

    #region properties

    /// <summary>
    /// Finds the first Debugger in the loaded scenes on first access, and logs an error and returns
    /// null if there is none.
    /// </summary>
    public static Debugger Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(Debugger)) as Debugger;
                if (instance == null)
                {
                    Debug.LogError("Debugger Instance Error");
                }
            }
            return instance;
        }
    }
    #endregion

    #region private methods

    /// <summary>
    /// The width is a third of the screen and the height a fifteenth, matching the BeginArea
    /// rectangles so each button fills its row slot; a 1080x1920 screen gives 360x128.
    /// </summary>
    private GUILayoutOption[] GetSmallButtonSize()
    {
        GUILayoutOption[] b = {
                GUILayout.Width(Screen.width/3f), 
                GUILayout.Height(Screen.height/15)
            };
        return b;
    }

    /// <summary>
    /// Fixed 200 by 20 pixel labels that do not scale with the screen.
    /// </summary>
    private GUILayoutOption[] GetSmallLabelSize()
    {
        GUILayoutOption[] b = {
                GUILayout.Width(200), 
                GUILayout.Height(20)
            };
        return b;
    }

    /// <summary>
    /// Wipes every PlayerPrefs key, then reloads the first scene in the build so the game restarts
    /// from empty save data.
    /// </summary>
    private void DeleteAllSaveData()
    {
        PlayerPrefs.DeleteAll();
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Full-screen box that hides the game behind a page; GUI.backgroundColor stays black for the
    /// controls drawn after it in the same pass.
    /// </summary>
    private void DrawBlackScreen()
    {
        GUI.backgroundColor = Color.black;
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
    }
    
    /// <summary>
    /// Sits in row 12 of the 15-row grid and undoes what opening the menu did: it re-enables input
    /// and the menu buttons, refreshes the friend button, and returns to None while leaving the
    /// overlay on.
    /// </summary>
    private void DrawCloseButon()
    {
        GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 12, Screen.width / 3f, Screen.height / 15));
        if (GUILayout.Button("Close", GetSmallButtonSize()))
        {
			InputManager.inputEnable = true;
            RoomUIManager.SetAllMenuButtonActive(true);
            
            RoomUIManager.Instance.SetFriendButton();
            mode = DebugMenu.None;
        }
        GUILayout.EndArea();
    }
    /// <summary>
    /// Returns the id of the first child state, in listed order, whose requirement in the BasicExp
    /// slot is met by the saved exps, or 0 when none qualifies. For example, a child that requires
    /// 50 with a saved slot 0 of 50 is returned.
    /// </summary>
    private int CheckLevelUp(State state)
    {
        int[] currentExps = SaveDataManager.CharacterData.GetCurrentExps();
  
        foreach(int st in state.childStates)
        {
            
            int expIndex=0;
            State newState = GameDataManager.CharacterData.GetState(st);
            // expIndex advances once per enum value, so the index stays aligned with the expType
            // order even though only BasicExp is checked.
            foreach(expType exp in Enum.GetValues(typeof(expType)))
            {
                
                if(exp == expType.BasicExp)
                {
                    
                    // Skips children whose requirement list is too short to have this slot.
                    if(expIndex < newState.requireExps.Count)
                    {
                      
                        // The comparison is inclusive, so reaching the requirement exactly is
                        // enough.
                        if(currentExps[expIndex] >= newState.requireExps[expIndex].GetExp())
                        {
                                return st;
                        }
                    }
                }
                expIndex++;
            }
            
            
        }
        // 0 is the result when there is no child or no child qualifies.
        return 0;
    }
    
    /// <summary>
    /// Fills addExps so that adding it to the saved exps lifts each slot to the ending state's
    /// requirement. A requirement of 300 against a saved 120 gives 180, and slots beyond the
    /// requirement list stay 0.
    /// </summary>
    private void SetExp()
    {
        State state = GameDataManager.CharacterData.GetState(endingStateID);
        int[] currentExps = SaveDataManager.CharacterData.GetCurrentExps();
        // Sized to the saved exps; requireExps must not have more entries than that, because both
        // are indexed together.
        addExps = new int[currentExps.Length];
        stateName=state.charObject;
        int index =0;
        if(state != null)
        {
            foreach(Exp exp in state.requireExps)
            {
       
                // The delta is negative when the saved value already exceeds the requirement.
                addExps[index] = exp.GetExp() - currentExps[index];
                index ++;
                
            }
        }
       
    }

    #endregion

    #region MonoBehaviour methods

    private void Start()
    {

    }


    /// <summary>
    /// Every branch below redraws its page on each GUI event, and a button's body runs during the
    /// event in which the click lands.
    /// </summary>
    private void OnGUI()
    {
        if (debugger)
        {
            if (mode == DebugMenu.Menu)
            {
                DrawBlackScreen();
                
                // The edit pages are only offered while the game state is Room; delete and
                // close stay available in every state.
                if(GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
                {



                    // Each menu button gets its own area at row n of a 15-row grid; rows 2 to 8
                    // are here, and the always-available buttons use rows 9, 10 and 12.
                    GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 2, Screen.width / 3f, Screen.height / 15));
                    
                    if (GUILayout.Button("Coin Setting", GetSmallButtonSize()))
                    {
                        mode = DebugMenu.Coin;
                        // Snapshot taken on entry so the Coin page's label starts current.
                        currentCoins = SaveDataManager.CharacterData.GetCurrentCoins();
                        
                    }
                    GUILayout.EndArea();
                    
                    
                    GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 3, Screen.width / 3f, Screen.height / 15));
                    if (GUILayout.Button("Level Setting", GetSmallButtonSize()))
                    {
                        mode = DebugMenu.Level;
                        // Snapshot of the saved state id for the Level page's label.
                        currentStatueID=SaveDataManager.CharacterData.GetCurrentStateID();
                    }
                    GUILayout.EndArea();
                    GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 4, Screen.width / 3f, Screen.height / 15));
                    if (GUILayout.Button("Rubbish Setting", GetSmallButtonSize()))
                    {
                        mode = DebugMenu.Rubbish;
                    }
                    GUILayout.EndArea();
                    GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 5, Screen.width / 3f, Screen.height / 15));
                    if (GUILayout.Button("Friend Setting", GetSmallButtonSize()))
                    {
                        mode = DebugMenu.Friend;
                    }
                    GUILayout.EndArea();
                    GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 6, Screen.width / 3f, Screen.height / 15));
                    if (GUILayout.Button("Enging Settting", GetSmallButtonSize()))
                    {
                        mode = DebugMenu.Ending;
                    }
                    GUILayout.EndArea();
                    
                    GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 7, Screen.width / 3f, Screen.height / 15));
                    if (GUILayout.Button("Note Settting", GetSmallButtonSize()))
                    {
                        mode = DebugMenu.Note;
                    }
                    GUILayout.EndArea();
                    GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 8, Screen.width / 3f, Screen.height / 15));
                    if (GUILayout.Button("Show FrameRate", GetSmallButtonSize()))
                    {
                        mode = DebugMenu.Stats;
                        
                    }
                    GUILayout.EndArea();
                }


                // Available in every game state, unlike the edit pages above.
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 9, Screen.width / 3f, Screen.height / 15));
                if (GUILayout.Button("Delete All Data", GetSmallButtonSize()))
                {
                    DeleteAllSaveData();
                }
                GUILayout.EndArea();

                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 10, Screen.width / 3f, Screen.height / 15));
                // Hides the whole overlay but leaves mode at Menu, so turning the debugger back on
                // shows the menu again.
                if (GUILayout.Button("Dbugger Close", GetSmallButtonSize()))
                {
                    debugger = false;
                    InputManager.inputEnable = true;
                    RoomUIManager.SetAllMenuButtonActive(true);
                    
                    RoomUIManager.Instance.SetFriendButton();
                }
                GUILayout.EndArea();

                DrawCloseButon();
                    



            }
            else if (mode == DebugMenu.Coin)
            {
                DrawBlackScreen();

                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15, Screen.width / 3f, Screen.height / 2));
                GUILayout.Label("Coin :" + currentCoins, GetSmallLabelSize());
                GUILayout.EndArea();

                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 2, Screen.width / 3f, Screen.height / 15));
                if (GUILayout.Button("+ 100 Coins", GetSmallButtonSize()))
                {
                    // Re-reads from the save after each change, so the label shows the stored
                    // value rather than a local sum.
                    SaveDataManager.CharacterData.AddCoins(100);
                    currentCoins = SaveDataManager.CharacterData.GetCurrentCoins();
                }
                GUILayout.EndArea();
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 3, Screen.width / 3f, Screen.height / 15));
                if (GUILayout.Button("- 100 Coins", GetSmallButtonSize()))
                {
                    SaveDataManager.CharacterData.AddCoins(-100);
                    currentCoins = SaveDataManager.CharacterData.GetCurrentCoins();
                }
                GUILayout.EndArea();
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 4, Screen.width / 3f, Screen.height / 15));
                if (GUILayout.Button("+ 1000 Coins", GetSmallButtonSize()))
                {
                    SaveDataManager.CharacterData.AddCoins(1000);
                    currentCoins = SaveDataManager.CharacterData.GetCurrentCoins();
                }
                GUILayout.EndArea();
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 5, Screen.width / 3f, Screen.height / 15));
                if (GUILayout.Button("- 1000 Coins", GetSmallButtonSize()))
                {
                    SaveDataManager.CharacterData.AddCoins(-1000);
                    currentCoins = SaveDataManager.CharacterData.GetCurrentCoins();
                }
                GUILayout.EndArea();
                DrawCloseButon();

            }
            else if (mode == DebugMenu.Level)
            {
                DrawBlackScreen();
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15, Screen.width / 3f, Screen.height / 2));
                GUILayout.Label("Level :" + currentStatueID, GetSmallLabelSize());
                GUILayout.EndArea();

                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 2, Screen.width / 3f, Screen.height / 15));
                // Level + 1 follows only the first child of the current state, and only when that
                // child's id is positive and it is a BasicState.
                if (GUILayout.Button("Level + 1", GetSmallButtonSize()))
                {
                    State state = GameDataManager.CharacterData.GetState(currentStatueID);

                    if(state.childStates.Count > 0 && state.childStates[0] > 0)
                    {
                        State childState = GameDataManager.CharacterData.GetState(state.childStates[0]);
                        
                        if ((state.childStates.Count > 0) && childState.GetType() == typeof(BasicState))
                        {
                            // Only the child's first requirement, the BasicExp slot, is used.
                            int reqExp = childState.requireExps[0].GetExp();
                            int[] currentExp = SaveDataManager.CharacterData.GetCurrentExps();
                            // An empty saved array is first replaced with six zeros, which matches
                            // the six-element delta built below.
                            if(currentExp.Length ==0)
                            {
                                SaveDataManager.CharacterData.SetCurrentExps(new int [6]);
                                currentExp = SaveDataManager.CharacterData.GetCurrentExps();

                            }
                            
                            // Gives exactly the shortfall, so a requirement of 100 against a saved
                            // 40 adds 60.
                            int addExp = reqExp - currentExp[0];
                            int[] exp = {addExp, 0, 0, 0, 0, 0 } ;
                            SaveDataManager.CharacterData.AddExps(exp);
                            // Whatever CheckLevelUp returns is saved, including 0 when no child
                            // qualifies.
                            int stateId = CheckLevelUp(state);
                            
                            SaveDataManager.CharacterData.SetCurrentStateID(stateId);
                            currentStatueID=SaveDataManager.CharacterData.GetCurrentStateID();
                        }
                    }


                }
                GUILayout.EndArea();
                DrawCloseButon();
            }
            else if (mode == DebugMenu.Rubbish)
            {
                DrawBlackScreen();
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15, Screen.width / 3f, Screen.height / 15));
                GUILayout.Label("Rubbhsh ID :" + generateRubbishID , GetSmallLabelSize());
                // The text field accepts at most 25 characters.
                generateRubbishID = GUILayout.TextField(generateRubbishID, 25);
                int num;
                // Clamping runs only while the text parses, so 60 becomes 45, -3 becomes 0, and
                // non-numeric text is left as typed.
                if (Int32.TryParse(generateRubbishID , out num))
                {
                    if (Int32.Parse(generateRubbishID) > rubbishCount)
                    {
                        generateRubbishID = Convert.ToString(rubbishCount);   
                    }
                    
                    if (Int32.Parse(generateRubbishID) < 0)
                    {
                        generateRubbishID = Convert.ToString(0); 
                    }
                }
                GUILayout.EndArea();

                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 2, Screen.width / 3f, Screen.height / 15));
                GUILayout.Label("Position :" + positionID, GetSmallLabelSize());
                positionID = GUILayout.TextField(positionID, 25);
                if (Int32.TryParse(positionID, out num))
                {
                    if (Int32.Parse(positionID) > rubbishPositionCount)
                    {
                            positionID = Convert.ToString(rubbishPositionCount);
                    }
                    
                    if (Int32.Parse(positionID) < 0)
                    {
                            positionID = Convert.ToString(0); 
                    }
                }
                GUILayout.EndArea();

                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 4, Screen.width / 3f, Screen.height / 15));
                if (GUILayout.Button("Generate", GetSmallButtonSize()))
                {
                    // Overwrites the one slot at positionID with the chosen rubbish id, saves,
                    // leaves the debug mode and reloads Game so the room is rebuilt from the saved
                    // array; positionID must be within the array's length.
                    int[] ids = SaveDataManager.RubbishData.GetGeneratedRubbishes();
                    ids[Int32.Parse(positionID)] = Int32.Parse(generateRubbishID);
                        
                    SaveDataManager.RubbishData.SetGeneratedRubbishes(ids);
					mode = DebugMenu.None;
					Application.LoadLevel("Game");
                }
                GUILayout.EndArea();
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 6, Screen.width / 3f, Screen.height / 15));
                if (GUILayout.Button("Generate Full", GetSmallButtonSize()))
                {
                    
                    // The save is written before Init runs, so Init sees -1 as the last generation
                    // time.
                    SaveDataManager.RubbishData.SetLastGenerateRubbishTime(-1);
                    RubbishManager.Instance.Init();
                }
                GUILayout.EndArea();
                
                
                DrawCloseButon();


            }
            else if (mode == DebugMenu.Friend)
            {
                DrawBlackScreen();
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15, Screen.width / 3f, Screen.height / 15*2));
                GUILayout.Label("Early Come Friend :" + isEarlyComeFriend, GetSmallLabelSize());

                // Flips the local flag and sets recovery time to 5 when true or 3600 when false.
                if (GUILayout.Button("Change", GetSmallButtonSize()))
                {
                    isEarlyComeFriend = !isEarlyComeFriend;
                    if(isEarlyComeFriend)
                    {
                        MiniGameManager.Instance.TimeForRecoverLife = 5;
                    }
                    else
                    {
                        MiniGameManager.Instance.TimeForRecoverLife = 3600;
                    }

                }
                // The label shows the current saved flag; this button can only set it to true.
                if (GUILayout.Button("Come Now : " + SaveDataManager.ItemData.GetCollectCompleteItemExp(), GetSmallButtonSize()))
                {
                    SaveDataManager.ItemData.SetCollectCompleteItemExp(true);
                    
                }
                GUILayout.EndArea();
                DrawCloseButon();


            }
            else if (mode == DebugMenu.Ending)
            {
                DrawBlackScreen();
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15, Screen.width / 3f, Screen.height / 15*3));
                GUILayout.Label(String.Format("Ending State {0} ID : {1}",stateName ,endingStateID), GetSmallLabelSize());
                if (GUILayout.Button("Change", GetSmallButtonSize()))
                {
                    // The sequence runs 100, 200 and so on to 1000; the next step, 1100, exceeds
                    // maxEndingStateID and wraps back to 100.
                    endingStateID = endingStateID + 100;
                    if(endingStateID>maxEndingStateID)
                    {
                        endingStateID = 100;
                    }
                    State state = GameDataManager.CharacterData.GetState(endingStateID);
                    stateName =state.charObject;
                    
                }
                // The order matters: SetExp must fill addExps before AddExps applies it.
                if (GUILayout.Button("Set Ending", GetSmallButtonSize()))
                {
                    // The current state becomes the value of GetNormalStateNum, the same boundary
                    // id the Note page uses to split normal states from job states.
                    SetExp();
                    SaveDataManager.CharacterData.AddExps(addExps);
                    SaveDataManager.CharacterData.SetCurrentStateID(GameDataManager.CharacterData.GetNormalStateNum());
                    
                }
                GUILayout.EndArea();
                DrawCloseButon();
            }
            else if (mode == DebugMenu.Note)
            {
                DrawBlackScreen();
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15, Screen.width / 3f, Screen.height / 15*3));
                if (GUILayout.Button("Set All Note Open", GetSmallButtonSize()))
                {
                    // Marks every state, rubbish and friend as collected.
                    List<int> childIds = GameDataManager.CharacterData.GetAllStateIds();
                    List<int> rubbishIds = GameDataManager.RubbishData.GetAllRubishIds();
                    List<int> friendIds = GameDataManager.FriendData.GetAllFriendIds();
                    // Ids at or below the normal-state count go under CollectedSon, so with a
                    // count of 10, id 7 is a son entry.
                    foreach (int childId in childIds)
                    {
                        if(childId <=GameDataManager.CharacterData.GetNormalStateNum())
                        {
                           
                             SaveDataManager.CollectedData.AddCollectedState(childId, SaveDataManager.SaveKeys.eKey.CollectedSon);
                        }
                    }
                    // A second pass files the ids above the count under CollectedJob, after all
                    // son entries.
                    foreach (int childId in childIds)
                    {
                        if(childId > GameDataManager.CharacterData.GetNormalStateNum())
                        {
                             SaveDataManager.CollectedData.AddCollectedState(childId, SaveDataManager.SaveKeys.eKey.CollectedJob);
                           
                        }
                    }
                    foreach (int rubbishId in rubbishIds)
                    {
                        
                        SaveDataManager.CollectedData.AddCollectedState(rubbishId, SaveDataManager.SaveKeys.eKey.CollectedRubbish);
                        
                    }
                    foreach (int friendId in friendIds)
                    {
                        
                        SaveDataManager.CollectedData.AddCollectedState(friendId, SaveDataManager.SaveKeys.eKey.CollectedFriend);
                        
                    }

                }
                GUILayout.EndArea();
                DrawCloseButon();
            }
            else if (mode == DebugMenu.Stats)
            {
                // The counter runs 0 to 30, so a sample is taken on every 31st OnGUI call while
                // this page is open.
                if(frameConter < frameRefreshCount)
                {
                    frameConter++;
                }
                else
                {
                    // Uses only the latest frame's delta, truncated to an integer; a delta of
                    // 0.0167 gives 59.
                    currentFrameRate = (int)(1.0f / Time.deltaTime);
                    frameConter = 0;
                }
                DrawBlackScreen();
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15, Screen.width / 3f, Screen.height / 15));
                GUILayout.Label(String.Format("Frame Rate : {0} fps" ,currentFrameRate), GetSmallLabelSize());
                GUILayout.EndArea();
                DrawCloseButon();
            }
            else if (mode == DebugMenu.None)
            {
                // Uses row 2 of the grid, the same slot as the menu's first button.
                GUILayout.BeginArea(new Rect(Screen.width / 15f, Screen.height / 15 * 2, Screen.width / 3f, Screen.height / 15));
                
                if (GUILayout.Button("Debug Menu", GetSmallButtonSize()))
                {
                    // Outside Room and Finished, the button does nothing.
                    if(GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room||
					   GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Finished)
                   {
						// Input and room menu buttons are switched off before the menu opens;
						// DrawCloseButon turns them back on.
						InputManager.inputEnable = false;
						
						RoomUIManager.SetAllMenuButtonActive(false);
						mode = DebugMenu.Menu;
					}
                }
                GUILayout.EndArea();
            }


        }
    }
    #endregion
    
}
