using System.Collections.Generic;
using System.Reflection;

// A new start of the program: the game's static fields go back to the values they had at the first start,
// as a fresh process would give them (the host and the tests start the game more than once in one process).
public static class GameStatics
{
    static List<KeyValuePair<FieldInfo, object>> initial;

    public static void Restore()
    {
        if (initial == null)
        {
            initial = new List<KeyValuePair<FieldInfo, object>>();
            foreach (System.Type type in typeof(StaticDataManager).Assembly.GetTypes())
            {
                if (type.ContainsGenericParameters) continue;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
            }
            return;
        }
        foreach (KeyValuePair<FieldInfo, object> pair in initial) pair.Key.SetValue(null, Copy(pair.Value));
    }

    // A list, set, dictionary or array that the game fills as it runs is restored as a new one with its first contents.
    static object Copy(object value)
    {
        if (value is System.Array) return ((System.Array)value).Clone();
        if (value is System.Collections.IEnumerable && !(value is string)) return System.Activator.CreateInstance(value.GetType(), value);
        return value;
    }
}
