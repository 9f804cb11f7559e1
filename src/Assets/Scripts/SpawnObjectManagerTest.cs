/*
 * Runs SpawnObjectManager.Inst.Loading(1, 10) as a coroutine on start.
 */
using DevelopeCommon;
using UnityEngine;

public class SpawnObjectManagerTest : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(SpawnObjectManager.Inst.Loading(1, 10));
    }

    void Update()
    {
    }
}
