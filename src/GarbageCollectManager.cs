/*
 * Forces a full garbage collection on each frame whose number is a multiple of frameFreq, which is
 * every 30th frame by default.
 */
using System;
using UnityEngine;

class GarbageCollectManager : MonoBehaviour
{

    public int frameFreq = 30;

    void Update()
    {

        if (Time.frameCount % frameFreq == 0)
        {

            GC.Collect();

        }

    }

}
