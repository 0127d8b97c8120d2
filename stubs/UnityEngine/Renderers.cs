// Stand-in for Unity's LineRenderer: nothing is drawn.
namespace UnityEngine
{
    public class LineRenderer : Component
    {
        public void SetPosition(int index, Vector3 position) { }
    }
}
