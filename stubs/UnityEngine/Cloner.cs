// Stand-in for Unity's serialization as Instantiate uses it: a clone gets the serialized fields
// (public or [SerializeField]) of each component, deep-copied, with references into the original
// hierarchy pointed at the clone's own objects; other fields keep their initial values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Serialization
    {
        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))
                        yield return f;
        }

        public static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested arrays or lists pass, since each level checks only its element type; Unity's
            // serializer skips a field whose elements are themselves arrays or lists.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.Namespace == "UnityEngine" && t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
        }

        /// <summary>Copies a serialized value; references to engine objects go through remap.</summary>
        public static object Copy(object value, Func<Object, Object> remap)
        {
            // A null value stays null in the clone; Unity's serializer never keeps null for a
            // serializable class, array or list field, so its clone gets an empty instance, array
            // or list there.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object) return (Object)value == null ? null : remap((Object)value);
            Type t = value.GetType();
            if (t.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(Copy(src.GetValue(i), remap), i);
                return dst;
            }
            if (value is IList)
            {
                IList dst = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) dst.Add(Copy(item, remap));
                return dst;
            }
            if (t.Namespace == "UnityEngine") return value;
            object copy = Activator.CreateInstance(t, true);
            CopyFields(value, copy, remap);
            return copy;
        }

        public static void CopyFields(object from, object to, Func<Object, Object> remap)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), remap));
        }
    }

    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is ScriptableObject)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                Serialization.CopyFields(original, copy, o => o);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(source, map);
            clone.name = source.name + "(Clone)";
            Func<Object, Object> remap = o => { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; };
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Transform) continue;
                if (pair.Key is Component) Serialization.CopyFields(pair.Key, pair.Value, remap);
            }
            Transform t = clone.transform;
            if (parent != null) t.SetParent(parent, false);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            Activate(clone, source.activeSelf);
            return original is GameObject ? (Object)clone : map[original];
        }

        /// <summary>Sets the placed clone's own active flag; it wakes if that makes it active.</summary>
        static void Activate(GameObject go, bool active)
        {
            go.activeSelfFlag = active;
            if (go.activeInHierarchy) go.Activation(true);
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform.GetType());
            go.activeSelfFlag = source.transform.parent != null && source.activeSelfFlag;  // the root wakes once placed
            go.tag = source.tag; go.layer = source.layer; go.placeholder = source.placeholder; go.fromData = source.fromData;
            Transform st = source.transform, t = go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[source] = go; map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = go;
                go.components.Add(copy);
                if (c is Behaviour) ((Behaviour)copy).enabledRaw = ((Behaviour)c).enabled;
                map[c] = copy;
            }
            foreach (Transform child in st.children)
                CopyTree(child.gameObject, map).transform.SetParentRaw(t);
            return go;
        }
    }
}
