/*
 * Moves a transform in a straight line from start to finish over a random duration. Initialize
 * begins the movement and DeInitialize stops it.
 */
using UnityEngine;
using System.Collections;

public class PointMover : MonoBehaviour {
    public Transform start;
    public Transform finish;
    public Transform moveTransform;
    

    public bool byCycle = false;

    public bool waitOnStart = false;

    public float minTime = 3f;
    public float maxTime = 3f;
    public float waitTimeMin = 6f;
    public float waitTimeMax = 6f;

    void OnEnable () {
    }

    void OnDisable () {
    }

    public void Initialize () {
        StartCoroutine(CoMove());
    }

    public void DeInitialize() {
        StopAllCoroutines();
    }

    IEnumerator CoMove () {
        float time = 0, timeMax = Random.Range(minTime, maxTime);
        float wTime = Random.Range(waitTimeMin, waitTimeMax), part = 0;


        if (waitOnStart)
            yield return new WaitForSeconds(wTime);

        while (true) {
            time += Time.deltaTime;
            // Example: a timeMax of 3 with 1.5 s elapsed gives part 0.5, the midpoint. Lerp clamps
            // values past 1, so without byCycle the object stays at finish.
            part = time / timeMax;
            TickMove(part);

            // In cycle mode a finished pass picks new times, waits, and then restarts from the
            // start point.
            if (byCycle && part >= 1) {
                time = 0;
                timeMax = Random.Range(minTime, maxTime);
                wTime = Random.Range(waitTimeMin, waitTimeMax);

                if (wTime > 0)
                    yield return new WaitForSeconds(wTime);
            }

            yield return null;
        }
    }

    void TickMove (float p) {
        moveTransform.position = Vector3.Lerp(start.position, finish.position, p);
    }
}
