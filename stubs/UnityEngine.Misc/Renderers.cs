// Stand-in for Unity's Renderer and LineRenderer: nothing is drawn; the line's points are kept.
namespace UnityEngine
{
    public class Renderer : Component { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }
}
