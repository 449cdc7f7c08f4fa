using UnityEngine;

/// <summary>
/// A mission pin on the 3D map. MapMarkersController places it and gives it a location (and in
/// the start scenario a card); Click selects its mission.
/// </summary>
public class MapMarker : MonoBehaviour
{
    public MissionCard missionCard;

    private LocationType _location;

    public void SetLocationType(LocationType location)
    {
        _location = location;
    }

    /// <summary>
    /// Stores the mission and its location, flies the map camera to the pin, opens the mission
    /// card and selects the location.
    /// </summary>
    public void Click()
    {
        AppData.SetCurrentMissionCard(missionCard);
        AppData.SetLocation(_location);

        UI.EventManager.SendMenuMapGoToPosition(transform);
        UI.EventManager.SendMenuMapMissionCard();
        UI.EventManager.SendMenuMapselectSelect((int)_location);
    }
}
