/*
 * Keeps the chosen location in a public field and in AppData's stored setting, and SetLocation
 * writes both on each call.
 */
namespace UI.Locationselect
{
    public class MapSelectManager : BaseManager
    {
        public LocationType currentLocation;
        
        public void SetLocation(LocationType location)
        {
            currentLocation = location;
            AppData.SetLocation(location);
        }
    }
}
