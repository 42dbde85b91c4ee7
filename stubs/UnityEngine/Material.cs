// Stand-in for UnityEngine.Material and Shader: property values are kept, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material(Material source) { if (source != null) { shader = source.shader; color = source.color; foreach (var kv in source.values) values[kv.Key] = kv.Value; } }
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void SetInt(string name, int value) { values[name] = value; }
        public int GetInt(string name) { object v; return values.TryGetValue(name, out v) && v is int ? (int)v : 0; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
    }
}
