/*
 * Maps a fixed set of resource keys to resource names and opens the named resources from the
 * executing assembly. The dictionary and assembly are shared static state, set once in the static
 * constructor. Lookup turns a key into a name, and ContainsResource checks whether a name is among
 * the mapped values. OpenResource uses that check as a gate, then reduces the name to its last
 * path segment and formats it into a resource name. It passes that name to ResourceLoader together
 * with a second resolved string and the assembly.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal static class ResourceCatalog {
    internal static class EmbeddedResources {
        /// <summary>
        /// Key-to-name table, filled in the static constructor and only read by the methods below.
        /// </summary>
        private static readonly Dictionary<string, string> Resources;
        /// <summary>
        /// Captured once in the static constructor as the assembly containing this code;
        /// OpenResource passes it on to ResourceLoader.
        /// </summary>
        private static Assembly ResourceAssembly;

        static EmbeddedResources() {
            ResourceAssembly = Assembly.GetExecutingAssembly();
            Resources = new Dictionary<string, string>();
            // Dictionary.Add throws ArgumentException on a duplicate key. Two pairs resolving to
            // the same key would make the static constructor fail, and every later use of the type
            // would throw TypeInitializationException. Values may repeat.
            Resources.Add(StringResolver.Get(-1441986690), StringResolver.Get(-1441986745));
            Resources.Add(StringResolver.Get(-1441987012), StringResolver.Get(-1441987430));
            Resources.Add(StringResolver.Get(-1441987369), StringResolver.Get(-1441987522));
            Resources.Add(StringResolver.Get(-1441987465), StringResolver.Get(-1441987518));
            Resources.Add(StringResolver.Get(-1441987180), StringResolver.Get(-1441987101));
            Resources.Add(StringResolver.Get(-1441987274), StringResolver.Get(-1441987313));
            Resources.Add(StringResolver.Get(-1441987258), StringResolver.Get(-1441987946));
            Resources.Add(StringResolver.Get(-1441987887), StringResolver.Get(-1441988034));
            Resources.Add(StringResolver.Get(-1441987975), StringResolver.Get(-1441988020));
            Resources.Add(StringResolver.Get(-1441987709), StringResolver.Get(-1441987624));
            Resources.Add(StringResolver.Get(-1441987823), StringResolver.Get(-1441987735));
            Resources.Add(StringResolver.Get(-1441988418), StringResolver.Get(-1441988366));
            Resources.Add(StringResolver.Get(-1441988408), StringResolver.Get(-1441988608));
            Resources.Add(StringResolver.Get(-1441988522), StringResolver.Get(-1441988192));
            Resources.Add(StringResolver.Get(-1441988108), StringResolver.Get(-1441988155));
            Resources.Add(StringResolver.Get(-1441988324), StringResolver.Get(-1441988247));
            Resources.Add(StringResolver.Get(-1441984835), StringResolver.Get(-1441984782));
            Resources.Add(StringResolver.Get(-1441984819), StringResolver.Get(-1441985020));
            Resources.Add(StringResolver.Get(-1441984931), StringResolver.Get(-1441984623));
            Resources.Add(StringResolver.Get(-1441984535), StringResolver.Get(-1441984705));
            Resources.Add(StringResolver.Get(-1441984650), StringResolver.Get(-1441984690));
            Resources.Add(StringResolver.Get(-1441985401), StringResolver.Get(-1441985320));
            Resources.Add(StringResolver.Get(-1441985520), StringResolver.Get(-1441985414));
            Resources.Add(StringResolver.Get(-1441985458), StringResolver.Get(-1441985152));
            Resources.Add(StringResolver.Get(-1441985066), StringResolver.Get(-1441985233));
            Resources.Add(StringResolver.Get(-1441985181), StringResolver.Get(-1441985202));
            Resources.Add(StringResolver.Get(-1441985918), StringResolver.Get(-1441985833));
            Resources.Add(StringResolver.Get(-1441986006), StringResolver.Get(-1441985924));
            Resources.Add(StringResolver.Get(-1441985616), StringResolver.Get(-1441985658));
            Resources.Add(StringResolver.Get(-1441985574), StringResolver.Get(-1441985769));
            Resources.Add(StringResolver.Get(-1441985688), StringResolver.Get(-1441986373));
            Resources.Add(StringResolver.Get(-1441986315), StringResolver.Get(-1441986338));
            Resources.Add(StringResolver.Get(-1441986542), StringResolver.Get(-1441986460));
            Resources.Add(StringResolver.Get(-1441986143), StringResolver.Get(-1441986163));
            Resources.Add(StringResolver.Get(-1441986112), StringResolver.Get(-1441986260));
            Resources.Add(StringResolver.Get(-1441986205), StringResolver.Get(-1441958209));
            Resources.Add(StringResolver.Get(-1441958156), StringResolver.Get(-1441958352));
            Resources.Add(StringResolver.Get(-1441958391), StringResolver.Get(-1441958305));
            Resources.Add(StringResolver.Get(-1441957995), StringResolver.Get(-1441957912));
            Resources.Add(StringResolver.Get(-1441958084), StringResolver.Get(-1441958131));
            Resources.Add(StringResolver.Get(-1441958077), StringResolver.Get(-1441958763));
            Resources.Add(StringResolver.Get(-1441958680), StringResolver.Get(-1441958854));
            Resources.Add(StringResolver.Get(-1441958898), StringResolver.Get(-1441958848));
            Resources.Add(StringResolver.Get(-1441958508), StringResolver.Get(-1441958447));
            Resources.Add(StringResolver.Get(-1441958612), StringResolver.Get(-1441958559));
            Resources.Add(StringResolver.Get(-1441959241), StringResolver.Get(-1441959286));
            Resources.Add(StringResolver.Get(-1441959232), StringResolver.Get(-1441959380));
            Resources.Add(StringResolver.Get(-1441959326), StringResolver.Get(-1441959346));
            Resources.Add(StringResolver.Get(-1441959036), StringResolver.Get(-1441958946));
            Resources.Add(StringResolver.Get(-1441959148), StringResolver.Get(-1441959066));
            Resources.Add(StringResolver.Get(-1441959746), StringResolver.Get(-1441959691));
            Resources.Add(StringResolver.Get(-1441959732), StringResolver.Get(-1441959909));
            Resources.Add(StringResolver.Get(-1441959825), StringResolver.Get(-1441959497));
            Resources.Add(StringResolver.Get(-1441959541), StringResolver.Get(-1441959445));
            Resources.Add(StringResolver.Get(-1441959617), StringResolver.Get(-1441959561));
            Resources.Add(StringResolver.Get(-1441959604), StringResolver.Get(-1441956206));
            Resources.Add(StringResolver.Get(-1441956119), StringResolver.Get(-1441956313));
            Resources.Add(StringResolver.Get(-1441956254), StringResolver.Get(-1441956280));
            Resources.Add(StringResolver.Get(-1441955937), StringResolver.Get(-1441955875));
            Resources.Add(StringResolver.Get(-1441956072), StringResolver.Get(-1441955991));
            Resources.Add(StringResolver.Get(-1441956704), StringResolver.Get(-1441956729));
            Resources.Add(StringResolver.Get(-1441956645), StringResolver.Get(-1441956846));
            Resources.Add(StringResolver.Get(-1441956756), StringResolver.Get(-1441956448));
        }

        /// <summary>
        /// Returns the mapped name for the key, or null when the key is absent; TryGetValue throws
        /// ArgumentNullException for a null key.
        /// </summary>
        public static string Lookup(string key) {
            string value;
            if (!Resources.TryGetValue(key, out value)) {
                return null;
            }
            return value;
        }

        /// <summary>
        /// Checks the values, not the keys, with a linear scan, so it answers whether name is one
        /// of the mapped resource names. A key passed here matches only if the same string also
        /// appears as a value.
        /// </summary>
        public static bool ContainsResource(string name) {
            return Resources.ContainsValue(name);
        }

        public static Stream OpenResource(string name) {
            // Only names in the table are opened; any other name returns null without touching the
            // assembly.
            if (!ContainsResource(name)) {
                return null;
            }
            // Keeps the text after the last slash. With no slash, LastIndexOf gives -1 and
            // Substring(0) keeps the whole name. For example, "data/img/logo.png" gives
            // "logo.png", and a name ending in a slash gives an empty string.
            string fileName = name.Substring(name.LastIndexOf('/') + 1);
            // Puts only the file name into the resolved format string, so two mapped names with
            // the same last segment produce the same resource name.
            string resourceName = string.Format(StringResolver.Get(-1441956354), fileName);
            return ResourceLoader.Open(resourceName, StringResolver.Get(-1441956398), ResourceAssembly);
        }
    }
}
