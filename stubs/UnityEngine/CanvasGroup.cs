// Stand-in for Unity's CanvasGroup (alpha for a UI subtree; nothing is drawn).
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        float opacity = 1f;
        public float alpha { get => opacity; set => opacity = Mathf.Clamp01(value); }
    }
}
