/*
 * Initializes the serialized managers one at a time in list order, calling each Init and waiting
 * whole frames until it reports finished before starting the next.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ManagerInitializer : MonoBehaviour
{
    [SerializeField]
    private List<Manager> managers;

    void Awake()
    {
        StartCoroutine(SetUp());
    }

    public IEnumerator SetUp()
    {
        foreach (Manager mng in managers)
        {
            mng.Init();
            while (!mng.GetInitFinished())
            {
                yield return null;
            }
        }
    }
}
