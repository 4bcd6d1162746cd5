// Stand-in for the LeanTween library: only move(), done on the stand-in engine's frame loop.
using System;
using System.Collections;
using UnityEngine;

public static class LeanTween
{
    public static void move(GameObject gameObject, Vector3 to, float time)
    {
        gameObject.AddComponent<MonoBehaviour>().StartCoroutine(Move(gameObject.transform, to, time));
    }

    static IEnumerator Move(Transform target, Vector3 to, float time)
    {
        Vector3 from = target.position;
        for (float passed = 0f; passed < time; )
        {
            yield return null;
            passed += Time.deltaTime;
            target.position = from + (to - from) * Math.Min(passed / time, 1f);
        }
    }
}
