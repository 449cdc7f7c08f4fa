/*
 * Holds inspector-assigned transforms that MenuCameraController moves the menu camera between.
 */
using UnityEngine;
using System.Collections.Generic;

public class CamPosPointsList : MonoBehaviour
{
    public List<Transform> positionPointTransforms;

    void Start ()
    {
	}
}
