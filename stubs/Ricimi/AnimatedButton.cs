// Stand-in for Ricimi's AnimatedButton: a plain UI Button (nothing is animated without a renderer).
namespace Ricimi
{
    public class AnimatedButton : UnityEngine.UI.Button { }
}
