// Stand-in for UnityEngine.Material and Shader: property values are kept, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material(Shader shader) { }
        public Color color { get; set; } = Color.white;
        public void SetInt(string name, int value) { values[name] = value; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
    }
}
