/*
 * Sets up the mission map each time it is enabled. Unlocked map parts get the enabled material and
 * locked ones the disabled material. Then one MapMarker under missionsRoot is moved to a point
 * inside an unlocked part, and every other marker is deactivated. Early missions follow the
 * scripted start scenario for marker, location and card, while later ones pick a marker and a
 * point at random. Placed markers are collected so GetUsedMarker can hand one back at random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapMarkersController : MonoBehaviour
{
    /// <summary>
    /// One map region: its location type, the transform whose renderers are recoloured, and the
    /// points where a marker may sit.
    /// </summary>
    [Serializable]
    public class MapPart
    {
        public LocationType type;
        public Transform transform;

        public List<Transform> points;

        /// <summary>
        /// Returns a random point's position, or Vector3.zero when the part has no points.
        /// </summary>
        public Vector3 GetRandomPointPosition()
        {
            Vector3 result = Vector3.zero;

            if(points.Count > 0)
            {
                result = points[UnityEngine.Random.Range(0, points.Count)].position;
            }

            return result;
        }
    }

    /// <summary>
    /// Pairs one point with the location type of its part, so placement can match by location.
    /// </summary>
    [Serializable]
    public class MapPoint
    {
        public Transform transform;
        public LocationType location;

        public MapPoint(Transform tr, LocationType loc)
        {
            transform = tr;
            location = loc;
        }
    }

    public List<MapPart> mapParts;
    public Material enabledPartMaterial;
    public Material disabledPartMaterial;
    public Transform missionsRoot;

    private List<MapMarker> _usedMarkers = new List<MapMarker>();

    private void Start()
    {
       
    }

    private void OnEnable()
    {
        InitMap();
    }

    private void InitMap()
    {
        List<MapMarker> mapMarkers = new List<MapMarker>(missionsRoot.GetComponentsInChildren<MapMarker>());
        List<MapPart> availablePartsForMarkers = new List<MapPart>();

        List<Transform> unlockedParts = new List<Transform>();

        foreach (MapPart mapPart in mapParts)
        {
            if (AppData.IsLocationUnlocked(mapPart.type))
            {
                SetPartMaterial(mapPart.transform, enabledPartMaterial);
                availablePartsForMarkers.Add(mapPart);
                unlockedParts.Add(mapPart.transform);
            }
            else
            {
                // Several parts may share a transform; one already coloured as unlocked earlier in
                // the list is not switched back to the disabled material.
                if(!unlockedParts.Contains(mapPart.transform))
                {
                    SetPartMaterial(mapPart.transform, disabledPartMaterial);
                }
            }
        }

        PlaceMarkers(availablePartsForMarkers, mapMarkers);
    }

    private void SetPartMaterial(Transform tr, Material mat)
    {
        Renderer[] renderers = tr.GetComponentsInChildren<Renderer>();
        foreach(Renderer rend in renderers)
        {
            rend.material = mat;
        }
    }

    private void PlaceMarkers(List<MapPart> parts, List<MapMarker> mapMarkers)
    {
        List<MapPoint> allPoints = new List<MapPoint>();
        foreach (MapPart mapPart in parts)
        {
            foreach (Transform point in mapPart.points)
            {
                allPoints.Add(new MapPoint(point, mapPart.type));
            }
        }

        // Next mission number, 1-based: with 2 missions completed this is 3, and the scripted path
        // runs while it does not exceed the start mission count.
        int missionNum = AppData.GetTotalMissionsCompleted() + 1;

        Settings.GameStartScenario scenario = AppData.settings.missionSettings.gameStartScenario;
        if (missionNum <= scenario.startMissions.Count)
        {
            // Requires a start mission entry whose missionId equals missionNum, a marker whose
            // card type matches that entry's mission type, and a point in an unlocked part of that
            // entry's location.
            MapMarker marker = mapMarkers.FirstOrDefault(m => m.missionCard.type == scenario.startMissions.FirstOrDefault(x => x.missionId == missionNum).mission.type);
            MapPoint point = allPoints.FirstOrDefault(p => p.location == scenario.startMissions.FirstOrDefault(x => x.missionId == missionNum).location);

            marker.transform.position = point.transform.position;
            marker.SetLocationType(point.location);
            marker.missionCard = scenario.startMissions.FirstOrDefault(x => x.missionId == missionNum).mission;

            _usedMarkers.Add(marker);
            mapMarkers.Remove(marker);
        }
        else
        {
            // Requires at least one marker and one point; the marker and the point are chosen
            // independently.
            int markerRndIndex = UnityEngine.Random.Range(0, mapMarkers.Count);
            int pointRndIndex = UnityEngine.Random.Range(0, allPoints.Count);
            MapMarker marker = mapMarkers[markerRndIndex];

            marker.transform.position = allPoints[pointRndIndex].transform.position;
            marker.SetLocationType(allPoints[pointRndIndex].location);

            _usedMarkers.Add(marker);
            mapMarkers.Remove(marker);
        }

        // Only the placed marker stays active.
        foreach(MapMarker marker in mapMarkers)
        {
            marker.gameObject.SetActive(false);
        }
    }

    public MapMarker GetUsedMarker()
    {
        // Needs at least one placed marker, since an empty list makes index 0 out of range.
        return _usedMarkers[UnityEngine.Random.Range(0, _usedMarkers.Count)];
    }
}
