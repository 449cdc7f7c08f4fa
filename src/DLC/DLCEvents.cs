namespace DLC
{
    public delegate void StringEvent(string value);

    /// <summary>
    /// The kinds of downloadable content a DLCController serves.
    /// </summary>
    public enum DLCType
    {
        ASSETS
    }

    /// <summary>
    /// The null-checking sender of the DLC classes' string events.
    /// </summary>
    public static class DLCEvents
    {
        public static void Send(StringEvent stringEvent, string value)
        {
            if (stringEvent != null)
                stringEvent(value);
        }
    }
}
