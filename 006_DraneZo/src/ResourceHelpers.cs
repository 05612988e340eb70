/// <summary>
/// Holds a fixed table that maps resource names to resource paths and opens the embedded resource
/// behind a path. The table and the assembly are static state filled once by the static constructor
/// of EmbeddedResources and only read afterwards. GetResourceName turns a name into its path.
/// OpenResource accepts only paths that appear as values in the table and reduces each one to its
/// file-name part. It then builds a manifest name from that part and hands it, with the captured
/// assembly, to PlatformHelper.OpenEmbeddedResourceIn. Callers can look up a path by name first and
/// then open it.
/// </summary>
internal static class ResourceHelpers {
    /// <summary>
    /// Everything here depends on the static constructor having run, which the runtime guarantees
    /// before first use of any member; if any Add there throws, the type fails to initialise and
    /// every later member access fails.
    /// </summary>
    internal static class EmbeddedResources {
        /// <summary>
        /// Keys are resource names and values are resource paths; Dictionary.Add throws on a
        /// repeated key, so the keys looked up below must all be distinct, while values may repeat.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> resourcePaths;
        /// <summary>
        /// Captured once so OpenResource always searches the assembly that contains this class,
        /// whichever assembly calls it.
        /// </summary>
        private static System.Reflection.Assembly assembly;
        static EmbeddedResources() {
            // The assembly is stored before the table is built; nothing in the table-building
            // steps reads it, so the order only matters if that changes.
            assembly = System.Reflection.Assembly.GetExecutingAssembly();
            resourcePaths = new System.Collections.Generic.Dictionary<string, string>();
            // Each pair comes from StringTable5.Lookup, the first result being the name key and
            // the second its path; the pairs are fixed at compile time and never change at run
            // time.
            resourcePaths.Add(StringTable5.Lookup(-844745289), StringTable5.Lookup(-844745136));
            resourcePaths.Add(StringTable5.Lookup(-844745495), StringTable5.Lookup(-844745205));
            resourcePaths.Add(StringTable5.Lookup(-844745024), StringTable5.Lookup(-844744969));
            resourcePaths.Add(StringTable5.Lookup(-844745056), StringTable5.Lookup(-844744877));
            resourcePaths.Add(StringTable5.Lookup(-844744959), StringTable5.Lookup(-844744908));
            resourcePaths.Add(StringTable5.Lookup(-844744721), StringTable5.Lookup(-844744808));
            resourcePaths.Add(StringTable5.Lookup(-844746657), StringTable5.Lookup(-844746737));
            resourcePaths.Add(StringTable5.Lookup(-844746554), StringTable5.Lookup(-844746505));
            resourcePaths.Add(StringTable5.Lookup(-844746578), StringTable5.Lookup(-844746407));
            resourcePaths.Add(StringTable5.Lookup(-844746476), StringTable5.Lookup(-844746291));
            resourcePaths.Add(StringTable5.Lookup(-844746362), StringTable5.Lookup(-844746306));
            resourcePaths.Add(StringTable5.Lookup(-844746121), StringTable5.Lookup(-844746205));
            resourcePaths.Add(StringTable5.Lookup(-844746019), StringTable5.Lookup(-844746091));
            resourcePaths.Add(StringTable5.Lookup(-844745905), StringTable5.Lookup(-844745867));
            resourcePaths.Add(StringTable5.Lookup(-844745951), StringTable5.Lookup(-844745774));
            resourcePaths.Add(StringTable5.Lookup(-844745847), StringTable5.Lookup(-844745794));
            resourcePaths.Add(StringTable5.Lookup(-844743574), StringTable5.Lookup(-844743645));
            resourcePaths.Add(StringTable5.Lookup(-844743462), StringTable5.Lookup(-844743535));
            resourcePaths.Add(StringTable5.Lookup(-844743350), StringTable5.Lookup(-844743418));
            resourcePaths.Add(StringTable5.Lookup(-844743362), StringTable5.Lookup(-844743192));
            resourcePaths.Add(StringTable5.Lookup(-844743249), StringTable5.Lookup(-844743065));
            resourcePaths.Add(StringTable5.Lookup(-844743152), StringTable5.Lookup(-844742963));
            resourcePaths.Add(StringTable5.Lookup(-844743035), StringTable5.Lookup(-844742997));
            resourcePaths.Add(StringTable5.Lookup(-844742809), StringTable5.Lookup(-844742891));
            resourcePaths.Add(StringTable5.Lookup(-844742705), StringTable5.Lookup(-844742664));
            resourcePaths.Add(StringTable5.Lookup(-844742732), StringTable5.Lookup(-844744601));
            resourcePaths.Add(StringTable5.Lookup(-844744685), StringTable5.Lookup(-844744512));
            resourcePaths.Add(StringTable5.Lookup(-844744453), StringTable5.Lookup(-844744535));
            resourcePaths.Add(StringTable5.Lookup(-844744347), StringTable5.Lookup(-844744417));
            resourcePaths.Add(StringTable5.Lookup(-844744245), StringTable5.Lookup(-844744320));
            resourcePaths.Add(StringTable5.Lookup(-844744259), StringTable5.Lookup(-844744084));
            resourcePaths.Add(StringTable5.Lookup(-844744158), StringTable5.Lookup(-844743977));
            resourcePaths.Add(StringTable5.Lookup(-844744061), StringTable5.Lookup(-844744015));
            resourcePaths.Add(StringTable5.Lookup(-844743818), StringTable5.Lookup(-844743910));
            resourcePaths.Add(StringTable5.Lookup(-844743723), StringTable5.Lookup(-844743687));
            resourcePaths.Add(StringTable5.Lookup(-844743756), StringTable5.Lookup(-844741528));
            resourcePaths.Add(StringTable5.Lookup(-844741599), StringTable5.Lookup(-844741403));
            resourcePaths.Add(StringTable5.Lookup(-844741474), StringTable5.Lookup(-844741304));
            resourcePaths.Add(StringTable5.Lookup(-844741374), StringTable5.Lookup(-844741315));
            resourcePaths.Add(StringTable5.Lookup(-844741143), StringTable5.Lookup(-844741222));
            resourcePaths.Add(StringTable5.Lookup(-844741036), StringTable5.Lookup(-844741118));
            resourcePaths.Add(StringTable5.Lookup(-844741059), StringTable5.Lookup(-844740885));
            resourcePaths.Add(StringTable5.Lookup(-844740953), StringTable5.Lookup(-844740779));
            resourcePaths.Add(StringTable5.Lookup(-844740863), StringTable5.Lookup(-844740666));
            resourcePaths.Add(StringTable5.Lookup(-844740615), StringTable5.Lookup(-844740682));
            resourcePaths.Add(StringTable5.Lookup(-844742560), StringTable5.Lookup(-844742629));
            resourcePaths.Add(StringTable5.Lookup(-844742443), StringTable5.Lookup(-844742407));
            resourcePaths.Add(StringTable5.Lookup(-844742477), StringTable5.Lookup(-844742297));
            resourcePaths.Add(StringTable5.Lookup(-844742383), StringTable5.Lookup(-844742185));
            resourcePaths.Add(StringTable5.Lookup(-844742271), StringTable5.Lookup(-844742209));
            resourcePaths.Add(StringTable5.Lookup(-844742025), StringTable5.Lookup(-844742110));
            resourcePaths.Add(StringTable5.Lookup(-844741927), StringTable5.Lookup(-844742004));
            resourcePaths.Add(StringTable5.Lookup(-844741960), StringTable5.Lookup(-844741792));
            resourcePaths.Add(StringTable5.Lookup(-844741860), StringTable5.Lookup(-844741828));
            resourcePaths.Add(StringTable5.Lookup(-844741656), StringTable5.Lookup(-844741728));
            resourcePaths.Add(StringTable5.Lookup(-844739495), StringTable5.Lookup(-844739581));
            resourcePaths.Add(StringTable5.Lookup(-844739522), StringTable5.Lookup(-844739344));
            resourcePaths.Add(StringTable5.Lookup(-844739405), StringTable5.Lookup(-844739235));
            resourcePaths.Add(StringTable5.Lookup(-844739320), StringTable5.Lookup(-844739126));
            resourcePaths.Add(StringTable5.Lookup(-844739187), StringTable5.Lookup(-844739138));
            resourcePaths.Add(StringTable5.Lookup(-844738955), StringTable5.Lookup(-844739056));
            resourcePaths.Add(StringTable5.Lookup(-844738868), StringTable5.Lookup(-844738941));
            resourcePaths.Add(StringTable5.Lookup(-844738887), StringTable5.Lookup(-844738699));
        }
        /// <summary>
        /// Tries the get resource path.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        public static string GetResourceName(string resourceName) {
            // Filled by TryGetValue; left null when the name is missing.
            string resourcePath;
            // Lookup uses the default string comparer, so names match ordinally and
            // case-sensitively; a null name makes TryGetValue throw rather than return false.
            if (!resourcePaths.TryGetValue(resourceName, out resourcePath)) {
                // Unknown names give null instead of an exception, so callers must check the
                // result.
                return null;
            }
            // On a hit the stored path is returned as is, ready to pass to OpenResource.
            return resourcePath;
        }
        /// <summary>
        /// Determines whether [contains resource path] [the specified resource path].
        /// </summary>
        /// <param name="resourcePath">The resource path.</param>
        public static bool HasResource(string resourcePath) {
            // ContainsValue scans every entry, so this costs time linear in the table size, unlike
            // the keyed lookup in GetResourceName.
            return resourcePaths.ContainsValue(resourcePath);
        }
        /// <summary>
        /// Gets the resource stream.
        /// </summary>
        /// <param name="resourcePath">The resource path.</param>
        public static System.IO.Stream OpenResource(string resourcePath) {
            // Only paths already present as table values get past this check; any other path
            // yields null without touching the assembly.
            if (!HasResource(resourcePath)) {
                return null;
            }
            // Keeps only the text after the last slash: for "a/b/c.png" LastIndexOf gives 3, so
            // Substring(4) yields "c.png"; with no slash LastIndexOf gives -1 and the whole string
            // is kept.
            string fileName = resourcePath.Substring(resourcePath.LastIndexOf('/') + 1);
            // The format string also comes from StringTable5, and the file name is its only
            // argument, so any directory part of the path plays no role in the manifest name.
            string manifestName = string.Format(StringTable5.Lookup(-844738761), (object)fileName);
            // The stream is returned directly and not disposed here, so the caller owns it and
            // must close it.
            System.IO.Stream stream = PlatformHelper.OpenEmbeddedResourceIn(manifestName, StringTable5.Lookup(-844738621), assembly);
            return stream;
        }
    }
}
