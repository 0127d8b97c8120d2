// Stand-in for Unity's Animator and RuntimeAnimatorController: no animation runs, so playing a state or setting a trigger does nothing visible.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void Play(string stateName) { }
        public void SetTrigger(string name) { }
    }
}
