// Stand-in for UnityEngine.Animator (Unity is not here): parameters are taken and dropped; no clips run.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
    }
}
