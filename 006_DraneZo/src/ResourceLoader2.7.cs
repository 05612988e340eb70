/*
 * Every method does its work by dispatch rather than in its own body. It packs its arguments into
 * an object array and calls through EmbeddedResources.dqeo(), using adcc for calls with no result
 * and adgd for calls whose object result is cast to the declared return type. Each call passes
 * EmbeddedResources.dqem() and picks its target with a StringTable lookup. Instance methods put
 * this first in the array, so the dispatched code can reach the instance's fields. Only
 * GetInstance and SetInstance touch state directly, through the static instance field.
 */
using System;
using System.Reflection;
using System.IO;
using System.Xml;

internal sealed class ResourceLoader2
{
        private bool attached;

        internal string[] resourceNames;

        internal string resourceName;

        internal DateTime loadedAt;

        internal DateTime expiresAt;

        internal ConfigRecord settings;

        private static ResourceLoader2 instance;

        internal static ResultHolder<string> stringCache;

        internal static ResultHolder<string> fallbackCache;

        internal static readonly ResourceEntry[] entries;

        /// <summary>
        /// The type initializer makes a dispatched call with no arguments, so the first use of any
        /// static member or constructor triggers it before anything else in this class runs.
        /// </summary>
        static ResourceLoader2()
        {
            EmbeddedResources.dqeo().adcc(EmbeddedResources.dqem(), StringTable.alfo(-1312719522), null);
        }

        /// <summary>
        /// The Attach overloads differ only in the arguments packed and the looked-up key; the
        /// array order follows this and then the parameter order.
        /// </summary>
        internal void Attach(string name, Assembly assembly, bool strict)
        {
            object[] obj = new object[4] { this, name, assembly, strict };
            EmbeddedResources.dqeo().adcc(EmbeddedResources.dqem(), StringTable.alfo(-1312719981), obj);
        }

        internal void Attach(string name, Assembly assembly)
        {
            object[] obj = new object[3] { this, name, assembly };
            EmbeddedResources.dqeo().adcc(EmbeddedResources.dqem(), StringTable.alfo(-1312772331), obj);
        }

        /// <summary>
        /// Static and argument-free; it passes null rather than an empty array for the arguments.
        /// </summary>
        internal static void Shutdown()
        {
            EmbeddedResources.dqeo().adcc(EmbeddedResources.dqem(), StringTable.alfo(-1312722389), null);
        }

        private static Stream OpenResource(string name, Assembly assembly)
        {
            object[] obj = new object[2] { name, assembly };
            // The reference-type casts here and in the other Stream, string, ConfigRecord,
            // XmlNodeList and ResultHolder methods let a null result through but throw
            // InvalidCastException for an object of another type.
            return (Stream)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312719843), obj);
        }

        internal void Attach(Stream stream)
        {
            object[] obj = new object[2] { this, stream };
            EmbeddedResources.dqeo().adcc(EmbeddedResources.dqem(), StringTable.alfo(-1312772385), obj);
        }

        internal static ConfigRecord LoadSettings()
        {
            return (ConfigRecord)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312719776), null);
        }

        internal static ConfigRecord LoadDefaults()
        {
            return (ConfigRecord)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312722065), null);
        }

        internal bool Validate(Stream stream)
        {
            object[] obj = new object[2] { this, stream };
            // Unboxing the result with (bool) throws NullReferenceException if the dispatched call
            // returns null, and InvalidCastException if it returns anything but a boxed bool; the
            // other bool-returning methods behave the same way.
            return (bool)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312722060), obj);
        }

        internal static string ResolveName(string name)
        {
            object[] obj = new object[1] { name };
            return (string)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312719387), obj);
        }

        /// <summary>
        /// The three Matches overloads differ only in argument count and types, and each is routed
        /// to its own looked-up key.
        /// </summary>
        internal static bool Matches(string first, string second)
        {
            object[] obj = new object[2] { first, second };
            return (bool)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312722886), obj);
        }

        internal static bool Matches(string first, string second, string third)
        {
            object[] obj = new object[3] { first, second, third };
            return (bool)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312718123), obj);
        }

        internal static bool Matches(byte[] first, byte[] second, string name)
        {
            object[] obj = new object[3] { first, second, name };
            return (bool)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312719132), obj);
        }

        private static Stream OpenResourceStream(string name, Assembly assembly, bool strict)
        {
            object[] obj = new object[3] { name, assembly, strict };
            return (Stream)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312717494), obj);
        }

        private static string FindResourceName(string name, Assembly assembly)
        {
            object[] obj = new object[2] { name, assembly };
            return (string)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312717197), obj);
        }

        private static string GetAssemblyPrefix(Assembly assembly)
        {
            object[] obj = new object[1] { assembly };
            return (string)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312720665), obj);
        }

        private static Stream OpenManifestStream(Assembly assembly, string name)
        {
            object[] obj = new object[2] { assembly, name };
            return (Stream)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312720042), obj);
        }

        private static Stream OpenNamedStream(string name)
        {
            object[] obj = new object[1] { name };
            return (Stream)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312717166), obj);
        }

        internal static ResultHolder<string> CreateHolder(string first, string second)
        {
            object[] obj = new object[2] { first, second };
            return (ResultHolder<string>)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312719401), obj);
        }

        private static XmlNodeList SelectNodes(string xml)
        {
            object[] obj = new object[1] { xml };
            return (XmlNodeList)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312723964), obj);
        }

        internal static bool IsSet(string name)
        {
            object[] obj = new object[1] { name };
            return (bool)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), StringTable.alfo(-1312719660), obj);
        }

        /// <summary>
        /// It creates nothing, so it returns null unless the field has been assigned.
        /// </summary>
        private static ResourceLoader2 GetInstance()
        {
            return ResourceLoader2.instance;
        }

        internal static void SetInstance(ResourceLoader2 value)
        {
            ResourceLoader2.instance = value;
        }

        /// <summary>
        /// An immutable pair of strings; both fields are readonly and set only by the constructor,
        /// and the default struct value leaves both null.
        /// </summary>
        internal struct ResourceEntry
        {
            internal readonly string Key;

            internal readonly string Value;

            internal ResourceEntry(string key, string value)
            {
                Key = key;
                Value = value;
            }
        }
}
