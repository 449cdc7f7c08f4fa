// Stand-in for TextMeshPro (TMPro): src names the namespace only in a using and uses none of its types.
namespace TMPro
{
    /// <summary>Gives the namespace a type, so that <c>using TMPro;</c> compiles.</summary>
    internal static class NamespaceMarker { }
}
