// Stand-in for UnityEngine.UI.Extensions' UILineRenderer: a UI graphic drawing a polyline.
namespace UnityEngine.UI.Extensions
{
    /// <summary>Draws a line of LineThickness through Points (local UI coordinates) in its color.</summary>
    public class UILineRenderer : MaskableGraphic
    {
        public float LineThickness = 2f;

        public Vector2[] Points { get; set; } = new Vector2[0];
    }
}
