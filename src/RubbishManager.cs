/*
 * Keeps the room's rubbish in step with saved data and elapsed time. Init restores the saved
 * rubbish onto RoomManager's rubbish points, marks itself finished and starts a loop that calls
 * GenerateRubbishes in the room state. That method works out how many new pieces the elapsed time
 * allows, capped by the free points, and fills empty points by weighted random choice. It saves
 * the IDs and the time whenever something was generated. Saved slot i always pairs with rubbish
 * point i.
 */
using UnityEngine;
using System.Collections;

public class RubbishManager : Manager
{
    protected static RubbishManager instance;

    public int generateRubbishInterval = 10;


    public static RubbishManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (RubbishManager)FindObjectOfType(typeof(RubbishManager));
                if (instance == null)
                {
                    Debug.LogError("RubbishManager Instance Error");
                }
            }
            return instance;
        }
    }

    public override void Init()
    {
        RestoreRubbishes();
        OnInitFnished();

        // Started after OnInitFnished, so initialization does not wait on it; the loop never ends
        // on its own.
        StartCoroutine(GenerateRubbishByTime());
    }

    public override bool GetInitFinished()
    {
        return this.onInitFinished;
    }

    protected override void OnInitFnished()
    {
        this.onInitFinished = true;

        Debug.Log("Initialized RubbishManager");
    }

    IEnumerator GenerateRubbishByTime()
    {
        while (true)
        {
            if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
            {
                GenerateRubbishes();
            }
            // The first attempt runs at once, and later ones follow once per interval.
            yield return new WaitForSeconds(generateRubbishInterval);
        }
    }

    //トラッシュ復元
    void RestoreRubbishes()
    {
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
            int[] rubbishes = SaveDataManager.RubbishData.GetGeneratedRubbishes();
            Transform[] rubbishPoints = RoomManager.GetRubbishPoints();
            for (int i = 0; i < rubbishes.Length; i++)
            {
                if (rubbishes[i] > 0)
                {
                    int rubbishID = rubbishes[i];
                    GameObject rubbishObj = GameDataManager.RubbishData.GetRubbish(rubbishID);

                    // Clears whatever already sits at the point before placing the saved piece; a
                    // zero ID leaves the point untouched.
                    foreach (Transform rubPoint in rubbishPoints[i])
                    {
                        if (rubPoint.gameObject != null)
                        {
                            Destroy(rubPoint.gameObject);
                        }
                    }

                    GameObject obj = Instantiate(rubbishObj) as GameObject;
                    obj.GetComponent<Rubbish>().rubbishID = rubbishID;
                    if (rubbishPoints.Length > 0)
                    {
                        obj.transform.parent = rubbishPoints[i];
                        obj.transform.position = rubbishPoints[i].position;
                    }

                    SpriteLayerManager.SetStaticSprite(obj);
                    SpriteLayerManager.ChangeStaticLayers();
                    SaveDataManager.RubbishData.SetRubbishIndex(obj, i);
                }
            }
        }
    }

    //lv２以上は、clearedに応じた出現率を加味　＆　前のルームを引き継いで表示
    void GenerateRubbishes()
    {
        // Once any clear is saved, state 8's table is used instead of the character's current
        // state.
        State state;

        int clearedNum = SaveDataManager.CharacterData.GetClearedCount();
        if(clearedNum > 0)
        {
            state = GameDataManager.CharacterData.GetState(8);
        }
        else
        {
            state = CharacterManager.Instance.state;
        }

        int rubbishID = 0;
        GameObject[] rubbishObjs = new GameObject[state.rubbishNumbers];
        // stack is the total of the state's weights; for example, weights 5, 3 and 2 give 10.
        int stack = 0;
        for (int i = 0; i < state.rubbishes.Count; i++)
        {
            stack += state.rubbishProbs[i];
        }

        //前と比べた時間からゴミ生成
        long lastTime = SaveDataManager.RubbishData.GetLastGenerateRubbishTime();
        int generatedNumByTime = 0;
        bool hasGenerated = false;
        // With a saved time, the count is elapsed whole seconds divided by the interval and then
        // rounded. For example, 25 s at interval 10 gives 2.5, which RoundToInt rounds to the even
        // 2. With no saved time, all state.rubbishNumbers points are allowed.
        if(lastTime > 0)
        {
            //現在の時間を取得
            long currentTime = System.DateTime.Now.Ticks; //減らして経過時間（秒）を計算

            //過去から現在までの差分/取得間隔 = 生成数 
            generatedNumByTime = Mathf.RoundToInt((float)((currentTime - lastTime) / System.TimeSpan.TicksPerSecond) / (float)generateRubbishInterval);
        }
        else
        {
            //消えていたゴミの数を戻す
            generatedNumByTime = state.rubbishNumbers;
        }
        
        //生成最上限決定
        int generateRubbishNum;
        int[] generatedRubbishes = SaveDataManager.RubbishData.GetGeneratedRubbishes();

        //残っているゴミの数
        int remainRubbishNum = 0;
        foreach (int rub in generatedRubbishes)
        {
            if(rub > 0)
            {
                remainRubbishNum++;
            }
        }
        //最大生成地点数から残っているゴミの数を引けばゴミを生成できる数
        int rubbishCanGenerateNum = state.rubbishNumbers - remainRubbishNum;


        //生成数が生成上限より多い場合
        if(generatedNumByTime > rubbishCanGenerateNum)
        {
            generateRubbishNum = rubbishCanGenerateNum;
        }
        else
        {
            generateRubbishNum = generatedNumByTime;
        }
        
        if(generateRubbishNum > 0)
        {
            hasGenerated = true;
        }
        
        //auto rubbish generate time
        int[] rubbishIds = new int[state.rubbishNumbers];
        Transform[] rubbishPoints = RoomManager.GetRubbishPoints();
        // Each point j keeps its saved ID if it is non-zero. Otherwise, while budget remains, a
        // draw from 0 to stack is matched against the cumulative weights. With weights 5, 3 and 2,
        // a draw of 6 passes 5, stops at 8 and picks the second rubbish.
        for (int j = 0; j < state.rubbishNumbers; j++)
        {
            int rubbishProbPoint = stack + 1;
            int probCounter = 0;
            int randNum = UnityEngine.Random.Range(0, rubbishProbPoint);

            if(generatedRubbishes[j] > 0)
            {
                //既に生成されているゴミを設定
                rubbishID = generatedRubbishes[j];
            }
            else
            {
                //乱数を集計して、出現したゴミを設定

                //randNum : 出現したｺﾞﾐ

                for (int k=0; k<state.rubbishes.Count; k++)
                {
                    if (generateRubbishNum > 0)
                    {
                        probCounter += state.rubbishProbs[k];
                        rubbishID = state.rubbishes[k];
    
                        if (randNum < probCounter)
                        {
                            rubbishIds [j] = rubbishID;

                            break;
                        }
                    }
                    else
                    {      
                        // With no budget left, the empty slot keeps its saved zero.
                        rubbishID = generatedRubbishes[j];

                        break;
                    }
                }

                // Only a positive ID with budget left spawns a piece; it replaces the point's
                // children and uses up one unit of budget.
                if(rubbishID > 0 && generateRubbishNum > 0)
                {
                    //カウントオブジェクトを生成
                    rubbishObjs[j] = GameDataManager.RubbishData.GetRubbish(rubbishID);
                    SaveDataManager.RubbishData.SetRubbishIndex(rubbishObjs[j], j);

                    //物オブジェクトを削除
                    foreach (Transform child in rubbishPoints[j])
                    {
                        if (child.gameObject != null)
                        {
                            Destroy(child.gameObject);
                        }
                    }

                    //物オブジェクトを生成
                    GameObject obj = Instantiate(rubbishObjs[j]) as GameObject;
                    obj.GetComponent<Rubbish>().rubbishID = rubbishID;

                    if (rubbishPoints.Length > 0)
                    {
                        obj.transform.parent = rubbishPoints[j];
                        obj.transform.position = rubbishPoints[j].position;
                    }

                    SpriteLayerManager.SetStaticSprite(obj);
                    SpriteLayerManager.ChangeStaticLayers();

                    generateRubbishNum--;
                }
            }
            

            // rubbishIds ends up holding every slot's ID, kept or new, so saving it rewrites the
            // whole list.
            rubbishIds[j] = rubbishID;

        }

        // Saving only when something was generated leaves the last time unchanged otherwise, so
        // elapsed time keeps building toward the next piece.
        if(hasGenerated)
        {
            //生成したらIDを保存、生成した時間を保存
            SaveDataManager.RubbishData.SetGeneratedRubbishes(rubbishIds);
            SaveDataManager.RubbishData.SetLastGenerateRubbishTime();
        }
        
        
    }

    void RandomRubbishPoints(Transform[] rubbishPoints)
    {
        System.Random rng = new System.Random();
        int n = rubbishPoints.Length;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            Transform point = rubbishPoints[k];
            rubbishPoints[k] = rubbishPoints[n];
            rubbishPoints[n] = point;
        }
    }
}
