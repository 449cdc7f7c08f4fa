/*
 * Holds inspector-assigned transforms used as look targets by MenuCameraController.
 */
using UnityEngine;
using System.Collections.Generic;

public class CamLookPointsList : MonoBehaviour {

    public List<Transform> positionLookTransforms;

	void Start ()
    {
	}
}
