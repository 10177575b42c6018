/*
 * Saves objects with BinaryFormatter either as Base64 strings in PlayerPrefs or as binary files,
 * and loads them back as a requested type. One shared formatter is configured once in the static
 * constructor with surrogates so Unity's Vector3, Quaternion and Color are written as their float
 * components. Each load installs a TypeBinder built from the requested type, which rejects any
 * stored type name that is not that type or reachable through its fields, array elements or
 * generic arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Milenia
{
    public class PlayerPrefsSerialiser
    {
        /// <summary>
        /// Shared by every save and load; its Binder is replaced on each load, so it reflects the
        /// type of the most recent load call.
        /// </summary>
        public static BinaryFormatter bf;

        static PlayerPrefsSerialiser()
        {
            bf = new BinaryFormatter();

            // All three surrogates are registered for every streaming context state, so they apply
            // whatever context the formatter uses.
            var ss = new SurrogateSelector();

            var v3ss = new Vector3SerializationSurrogate();
            ss.AddSurrogate(
                typeof(Vector3),
                new StreamingContext(StreamingContextStates.All),
                v3ss);

            var qss = new QuaternionSerializationSurrogate();
            ss.AddSurrogate(
                typeof(Quaternion),
                new StreamingContext(StreamingContextStates.All),
                qss);

            var css = new ColorSerializationSurrogate();
            ss.AddSurrogate(
                typeof(Color),
                new StreamingContext(StreamingContextStates.All),
                css);

            bf.SurrogateSelector = ss;
        }

        public static void Save(string prefKey, object serializableObject)
        {
            var ms = new MemoryStream();
            bf.Serialize(ms, serializableObject);
            // PlayerPrefs stores strings, so the serialized bytes go through Base64; Load reverses
            // it.
            var b64 = Convert.ToBase64String(ms.ToArray());
            PlayerPrefs.SetString(prefKey, b64);
        }

        public static T Load<T>(string prefKey)
        {
            // A missing key yields default(T), e.g. null for reference types or 0 for int.
            return Load(prefKey, default(T));
        }

        public static T Load<T>(string prefKey, T defaultValue)
        {
            if (!PlayerPrefs.HasKey(prefKey))
            {
                return defaultValue;
            }
            var b64 = PlayerPrefs.GetString(prefKey);
            var ms = new MemoryStream(Convert.FromBase64String(b64));
            // The binder is set before Deserialize so the type check covers this call's T; a
            // stored type outside it makes Deserialize throw a SerializationException.
            bf.Binder = new TypeBinder(typeof(T));
            return (T)bf.Deserialize(ms);
        }

        public static void SaveToBinaryFile(string fileName, object serializableObject)
        {
            var ms = new MemoryStream();
            bf.Serialize(ms, serializableObject);
            // FileMode.Create overwrites an existing file, so each save replaces the whole file.
            using (var file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                ms.WriteTo(file);
            }
        }

        /// <summary>
        /// FileMode.Open throws if the file is missing; unlike the PlayerPrefs load there is no
        /// default value.
        /// </summary>
        public static T LoadFromBinaryFile<T>(string filename)
        {
            byte[] bytes;
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                bytes = new byte[file.Length];
                file.Read(bytes, 0, (int)file.Length);
            }
            var ms = new MemoryStream(bytes, false);
            bf.Binder = new TypeBinder(typeof(T));
            return (T)bf.Deserialize(ms);
        }
    }

    // Lets a stored value name only the types that a T and its fields are made of.
    sealed class TypeBinder : SerializationBinder
    {
        /// <summary>
        /// Normalised full names of every type the target is made of.
        /// </summary>
        readonly HashSet<string> allowed = new HashSet<string>();

        public TypeBinder(Type type)
        {
            Allow(type);
        }

        void Allow(Type type)
        {
            // HashSet.Add returns false for an already-seen name, which ends recursion on repeated
            // or self-referencing types, e.g. a node class with a field of its own type.
            if (!allowed.Add(Name(type.FullName))) return;
            if (type.IsArray) Allow(type.GetElementType());
            foreach (var argument in type.GetGenericArguments()) Allow(argument);
            // Walks up the base types with DeclaredOnly so the private fields of each ancestor are
            // included once; NonSerialized fields are skipped because the formatter never writes
            // them.
            for (var t = type; t != null; t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsNotSerialized) Allow(field.FieldType);
        }

        // A type's name without the assemblies of its generic arguments.
        static string Name(string typeName)
        {
            // Strips each comma-led assembly segment containing no brackets; e.g.
            // List`1[[System.Int32, mscorlib, Version=...]] becomes List`1[[System.Int32]], so
            // names from FullName and from the stream compare equal.
            return System.Text.RegularExpressions.Regex.Replace(typeName, @", [^\[\]]*", string.Empty);
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Returning null after the check lets the formatter resolve the type itself as usual;
            // the binder only filters.
            if (!allowed.Contains(Name(typeName))) throw new SerializationException("Unexpected type: " + typeName);
            return null;
        }
    }

    sealed class Vector3SerializationSurrogate : ISerializationSurrogate
    {
        // Method called to serialize a Vector3 object
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            var v3 = (Vector3)obj;
            // Values are stored by name, so SetObjectData reads them back with the same keys.
            info.AddValue("x", v3.x);
            info.AddValue("y", v3.y);
            info.AddValue("z", v3.z);
        }

        // Method called to deserialize a Vector3 object
        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            // The boxed struct is unboxed into a copy, filled from the stored floats and boxed
            // again as the return value, which is what the formatter uses.
            var v3 = (Vector3)obj;
            v3.x = (float)info.GetValue("x", typeof(float));
            v3.y = (float)info.GetValue("y", typeof(float));
            v3.z = (float)info.GetValue("z", typeof(float));
            obj = v3;
            return obj;
        }
    }

    sealed class QuaternionSerializationSurrogate : ISerializationSurrogate
    {
        // Method called to serialize a Quaternion object
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            var q = (Quaternion)obj;
            info.AddValue("w", q.w);
            info.AddValue("x", q.x);
            info.AddValue("y", q.y);
            info.AddValue("z", q.z);
        }

        // Method called to deserialize a Quaternion object
        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            var q = (Quaternion)obj;
            // Values are looked up by name, so the read order need not match the write order.
            q.w = (float)info.GetValue("w", typeof(float));
            q.x = (float)info.GetValue("x", typeof(float));
            q.y = (float)info.GetValue("y", typeof(float));
            q.z = (float)info.GetValue("z", typeof(float));
            obj = q;
            return obj;
        }
    }

    sealed class ColorSerializationSurrogate : ISerializationSurrogate
    {
        // Method called to serialize a Color object
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            var c = (Color)obj;
            info.AddValue("r", c.r);
            info.AddValue("g", c.g);
            info.AddValue("b", c.b);
            info.AddValue("a", c.a);
        }

        // Method called to deserialize a Color object
        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            // Same copy-and-rebox pattern as the Vector3 surrogate, with r, g, b and a stored as
            // floats.
            var c = (Color)obj;
            c.r = (float)info.GetValue("r", typeof(float));
            c.g = (float)info.GetValue("g", typeof(float));
            c.b = (float)info.GetValue("b", typeof(float));
            c.a = (float)info.GetValue("a", typeof(float));
            obj = c;
            return obj;
        }
    }
}
