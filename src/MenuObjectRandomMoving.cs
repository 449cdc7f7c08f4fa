/*
 * Makes an object drift endlessly. Each cycle tweens its local position to a random point within
 * ±0.1 on each axis over 4 to 8 seconds, waits that long, then picks a new point and duration.
 */
using UnityEngine;
using System.Collections;

public class MenuObjectRandomMoving : MonoBehaviour
{
    private GameObject _gameObject;
    private Vector3 startPos;

    IEnumerator Start()
    {
        _gameObject = this.gameObject;
        startPos = transform.position;

        float time = GetRandomTime();

        while (true)
        {
            MoveToPoint(GetRandomPoint(), time);

            yield return new WaitForSeconds(time);

            time = GetRandomTime();
        }
    }

    private void MoveToPoint(Vector3 targetPoint, float time)
    {
        // Cancelling first keeps an old tween from fighting the new one.
        LeanTween.cancel(_gameObject);

        LeanTween.moveLocal(_gameObject, targetPoint, time).setEase(LeanTweenType.easeInOutSine);
    }

    private Vector3 GetRandomPoint()
    {
        float x = Random.Range(-1f, 1f);
        float y = Random.Range(-1f, 1f);
        float z = Random.Range(-1f, 1f);
        // Scales the -1..1 range down tenfold; (0.6, -0.2, 1) becomes (0.06, -0.02, 0.1).
        return new Vector3(x, y, z) / 10f;
    }

    private float GetRandomTime()
    {
        return Random.Range(4f, 8f);
    }
}
