/*
 * Base for scene managers whose Init must set onInitFinished, which GetInitFinished then reports.
 */
using UnityEngine;

//general abstract class 
public abstract class Manager : MonoBehaviour
{
    protected bool onInitFinished = false;

    public abstract void Init();
    public abstract bool GetInitFinished();
    protected abstract void OnInitFnished();
}
