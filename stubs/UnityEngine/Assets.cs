// Stand-in for Unity's art assets (sprites, meshes, materials): blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Mesh : Object { }
    public class Material : Object
    {
        /// <summary>
        /// Not in Unity; SetFloat and SetVector only record values here.
        /// </summary>
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { Values[name] = value; }
        public void SetVector(string name, Vector4 value) { Values[name] = value; }
    }
    public struct Vector4
    {
        public float x, y, z, w;
        public static implicit operator Vector4(Vector3 v) { return new Vector4 { x = v.x, y = v.y, z = v.z }; }
    }
}
