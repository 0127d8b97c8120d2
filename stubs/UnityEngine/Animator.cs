// Stand-in for Unity's Animator and RuntimeAnimatorController: no animation runs, so playing a state does nothing visible;
// the last trigger set is kept (the host shows a button's face by it).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public string lastTrigger { get; private set; }

        public void Play(string stateName) { }
        public void SetTrigger(string name) => lastTrigger = name;
    }
}
