// Stand-in for Unity's rendering types (Renderer, MeshRenderer, Material, LineRenderer, Sprite):
// not a renderer; they keep the values the game sets, and nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _material;
        /// <summary>Each renderer has its own material, as Unity makes on first access.</summary>
        public Material material { get { return _material ?? (_material = new Material { owner = this }); } }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        internal Renderer owner;
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class LineRenderer : Renderer
    {
        private readonly List<Vector3> positions = new List<Vector3>();
        public int positionCount
        {
            get { return positions.Count; }
            set { while (positions.Count > value) positions.RemoveAt(positions.Count - 1); while (positions.Count < value) positions.Add(Vector3.zero); }
        }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Sprite : Object { }
}
