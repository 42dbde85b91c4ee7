// Instantiate's copy, as Unity does it: the GameObject with its children and components; public and
// [SerializeField] fields are copied (lists, arrays and [Serializable] classes by value), references into
// the copied hierarchy are pointed at the copies; the copy then wakes up if it is active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (sourceGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = CopyTree(sourceGo, map);
            clone.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);

            Transform t = clone.transform;
            Transform src = sourceGo.transform;
            if (parent != null)
            {
                t.SetParentQuiet(parent);
                if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
                else if (worldPositionStays) { t.position = src.position; t.rotation = src.rotation; }
            }
            else
            {
                if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
                else { t.position = src.position; t.rotation = src.rotation; }
            }
            Wake(clone);
            return original is GameObject ? (Object)clone : (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            EngineLoop.RemoveRoot(copy);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveQuiet(source.activeSelf);
            if (source.transform is RectTransform) copy.AddComponent(typeof(RectTransform));
            copy.transform.CopyLocal(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.owner = copy;
                copy.components.Add(cc);
                EngineLoop.Register(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static void Wake(GameObject clone)
        {
            if (clone.transform.parentTransform == null) EngineLoop.AddRoot(clone);
            if (!clone.InScene) return;
            List<GameObject> all = new List<GameObject>();
            Collect(clone, all);
            foreach (GameObject g in all)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray()) EngineLoop.Activate(c);
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Cloner).Assembly; }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            if (from is Behaviour) ((Behaviour)to).SetEnabledQuiet(((Behaviour)from).enabled);
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (IsEngineType(t) ? (f.IsStatic || f.IsInitOnly) : !Serialized(f)) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth, IsEngineType(t)));
                }
            }
        }

        // What Unity's deserializer gives a new component (a scene or prefab object, or AddComponent): serialized
        // fields left null become "" for strings, empty arrays and lists, and new [Serializable] class objects.
        internal static void FillDefaults(object target, int depth)
        {
            for (Type t = target.GetType(); t != null && !IsEngineType(t) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!Serialized(f)) continue;
                    object value = f.GetValue(target);
                    Type ft = f.FieldType;
                    if (value == null)
                    {
                        if (ft == typeof(string)) value = "";
                        else if (ft.IsArray && ft.GetArrayRank() == 1) value = Array.CreateInstance(ft.GetElementType(), 0);
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                        else if (depth < 7 && IsSerializableClass(ft)) value = Activator.CreateInstance(ft, true);
                        else continue;
                    }
                    if (depth < 7 && value is Array)
                    {
                        Array a = (Array)value;
                        for (int i = 0; i < a.Length; i++)
                            a.SetValue(Filled(a.GetValue(i), a.GetType().GetElementType(), depth + 1), i);
                    }
                    else if (depth < 7) value = Filled(value, ft, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        static object Filled(object value, Type type, int depth)
        {
            if (value == null && type == typeof(string)) return "";
            if (value == null && IsSerializableClass(type)) value = Activator.CreateInstance(type, true);
            if (value != null && (IsSerializableClass(type) || (type.IsValueType && !type.IsPrimitive && !type.IsEnum && !IsEngineType(type))))
                FillDefaults(value, depth);
            return value;
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string)
                && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || (f.Attributes & System.Reflection.FieldAttributes.NotSerialized) != 0) return false;
            // Any public or [SerializeField] field passes here, whatever its type, but Unity also
            // needs the type to be serializable. So a field holding an object whose class lacks
            // [Serializable] reaches the clone as that same object, through CopyValue's last line.
            // Unity's clone instead keeps the value its own constructor gave it.
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth, bool engineField)
        {
            if (value == null) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || depth > 7) return value;
            if (value is Array)
            {
                Array a = (Array)value;
                // A multidimensional array is cloned shallowly here; Unity does not serialize such
                // arrays, so its Instantiate leaves the field as the new component's constructor
                // set it.
                if (a.Rank != 1) return a.Clone();
                Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1, engineField), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth + 1, engineField));
                return copy;
            }
            if (engineField && !type.IsValueType) return value;
            if (type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false))
            {
                if (type.IsValueType && IsEngineType(type)) return value;
                object copy = type.IsValueType ? Activator.CreateInstance(type) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                if (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) != null) copy = Activator.CreateInstance(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!type.IsValueType && !Serialized(f)) continue;
                    f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1, false));
                }
                return copy;
            }
            return value;
        }
    }
}
