// Stand-in for the TapticPlugin haptics plug-in: src names the namespace only in a using and calls nothing.
namespace TapticPlugin
{
    /// <summary>Gives the namespace a type, so that <c>using TapticPlugin;</c> compiles.</summary>
    internal static class NamespaceMarker { }
}
