// Stand-in for Unity's Animator and RuntimeAnimatorController: no animation runs; parameters and the played state are recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public string playedState { get; private set; }   // not Unity's: the last state given to Play

        public void Play(string stateName) => playedState = stateName;
        public void SetTrigger(string name) => parameters[name] = true;
    }
}
