// Stand-in for Unity's rendering types: renderers hold the state scripts set (nothing is drawn); assets are plain objects.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        public bool isSupported => true;
    }

    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public void SetFloat(string name, float value) { }
    }

    public class RenderTexture : Object { }

    public static class Graphics
    {
        /// <summary>
        /// Copies nothing in this stub; Unity's Blit draws source into dest, through the material
        /// when one is given.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest) { }
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }
}
