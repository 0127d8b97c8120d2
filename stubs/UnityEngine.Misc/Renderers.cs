// Stand-in for Unity's Renderer and LineRenderer: nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component { }

    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position) { }
    }
}
