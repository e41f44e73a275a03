// Stand-in for Unity's renderers (Renderer, SpriteRenderer, MeshRenderer) and a material's shader keywords:
// nothing is drawn, they keep what the game sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [System.NonSerialized] Material instance;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        /// <summary>The renderer's own copy of its shared material, made on first use as in Unity.</summary>
        public Material material
        {
            get => instance ??= sharedMaterial == null ? new Material { name = "Default-Material" } : new Material(sharedMaterial);
            set => instance = sharedMaterial = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class MeshRenderer : Renderer { }

    public partial class Material
    {
        readonly HashSet<string> keywords = new HashSet<string>();
        public Material() { }
        public Material(Material source) { name = source.name + " (Instance)"; keywords.UnionWith(source.keywords); }
        public string[] shaderKeywords { get => new List<string>(keywords).ToArray(); set { keywords.Clear(); keywords.UnionWith(value); } }
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }
}
