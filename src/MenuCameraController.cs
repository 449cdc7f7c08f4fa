/*
 * Tours the menu camera endlessly. The Start coroutine tweens the camera object to a position
 * point, and _targetLookTransform to the look point with the same index. It waits out the move,
 * then picks a random different index. LateUpdate aims the camera at _lookAtMe after tweens have
 * moved it. The look list needs at least as many entries as the position list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class MenuCameraController : MonoBehaviour
{
    public GameObject camera3DObject;

    public CamPosPointsList camPosList;
    public CamLookPointsList camLookList;

    public Transform _targetLookTransform;
    public Transform _lookAtMe;
    private Transform _transform;
    private Transform _targetLookObject;

    /// <summary>
    /// Reset to 0 in Start before first use.
    /// </summary>
    private int prevPointId = 3;

    void Awake()
    {
        _transform = camera3DObject.transform;
    }

    IEnumerator Start ()
    {
        bool first = true;

        int pointId = 0;

        prevPointId = 0;
        // Snaps the look target to the first look point so its first tween starts in place.
        _targetLookTransform.position = camLookList.positionLookTransforms[pointId].position;

        while (true)
        {
            // Allows 20 seconds per unit of distance; points 2 units apart take 40 s. On the first
            // pass both ids are 0, so time is 0.
            float time = 20f * Mathf.Abs((camPosList.positionPointTransforms[prevPointId].position - camPosList.positionPointTransforms[pointId].position).magnitude);

            LeanTween.cancel(camera3DObject);

            MoveToPoint(pointId, time, LeanTweenType.easeInOutQuart);

            // The look tween lasts at least 5 seconds even when the move is very short.
            MoveTargetLook(pointId, Mathf.Clamp(time, 5f, float.MaxValue), LeanTweenType.easeInOutQuart);

            // The first wait is time/10, which is 0 on the first pass, so the tour moves on at
            // once.
            yield return new WaitForSeconds(first ? (time / 10f) : time);
            prevPointId = pointId;
            pointId = GetPointId();
            first = false;
        }
    }

    private void GoToPoint(int pointId, int prevId)
    {
        // Takes 1-based ids and converts them to list indices; here duration is 1 second per unit.
        pointId--;
        prevId--;

        float time = Mathf.Abs((camPosList.positionPointTransforms[prevId].position - camPosList.positionPointTransforms[pointId].position).magnitude);

        LeanTween.cancel(camera3DObject);

        MoveToPoint(pointId, time, LeanTweenType.easeInOutSine);

        MoveTargetLook(pointId, Mathf.Clamp(time, 1f, float.MaxValue), LeanTweenType.easeInOutSine);

    }

    private void MoveToPoint(int posPointId, float time, LeanTweenType tweenType)
    {
        LeanTween.move(camera3DObject, camPosList.positionPointTransforms[posPointId].position, time).setEase(tweenType);
    }

    private void MoveTargetLook(int lookPointId, float time, LeanTweenType tweenType)
    {
        LeanTween.cancel(_targetLookTransform.gameObject);
        LeanTween.move(_targetLookTransform.gameObject, camLookList.positionLookTransforms[lookPointId], time).setEase(tweenType);
    }

    private int GetPointId()
    {
        int pointId = 0;

        do
        {
            // Redraws until it differs from the previous point, so the list needs at least two
            // entries or the loop never ends.
            pointId = Random.Range(0, camPosList.positionPointTransforms.Count);
        }
        while (pointId == prevPointId);

        return pointId;
    }


    /// <summary>
    /// Aims after tweens have moved the camera this frame.
    /// </summary>
    void LateUpdate ()
    {
        _transform.LookAt(_lookAtMe);
    }
}
