// Stand-in for the engine's rendering types: nothing is drawn. Camera is a plain behaviour;
// Renderer/MeshRenderer keep bounds, sorting order and material as state (material is made on
// first use, as the engine does); Material, Shader and Texture are plain objects.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; }
        public virtual int height { get; }
    }

    public class Renderer : Component
    {
        private Material m_Material;

        public Bounds bounds { get; set; }
        public int sortingOrder { get; set; }

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material((Shader)null) { name = name + " (Instance)" }); }
        }

        internal override void CopyEngineState(Component source)
        {
            base.CopyEngineState(source);
            var s = (Renderer)source;
            bounds = s.bounds;
            sortingOrder = s.sortingOrder;
            m_Material = s.m_Material;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }
}
