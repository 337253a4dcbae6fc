// Stand-in for UnityEngine.ParticleSystem (Unity is not here): settings only; Play and Stop show nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool loop = true;

        public void Play(bool withChildren = true) { }

        public void Stop(bool withChildren = true) { }
    }
}
