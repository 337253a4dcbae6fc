// Stand-in for UnityEngine.Animator (Unity is not here): records parameters and the state asked for; no clips run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1;
        [NonSerialized] Dictionary<string, object> values;
        [NonSerialized] string state;

        Dictionary<string, object> Values => values ??= new Dictionary<string, object>();
        T Get<T>(string name) => Values.TryGetValue(name, out object v) && v is T t ? t : default;

        public void SetTrigger(string name) => Values[name] = true;
        public void ResetTrigger(string name) => Values[name] = false;
        public void SetBool(string name, bool value) => Values[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetFloat(string name, float value) => Values[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void SetInteger(string name, int value) => Values[name] = value;
        public int GetInteger(string name) => Get<int>(name);
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
    }
}
