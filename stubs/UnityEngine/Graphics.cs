// Stand-in for UnityEngine.Graphics (Unity is not here): nothing is drawn, so Blit has nothing to copy.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}
