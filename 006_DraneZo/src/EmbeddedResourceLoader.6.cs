internal static partial class Resources
{
    /// <summary>
    /// Looks up and opens embedded resources.
    /// </summary>
    internal static partial class EmbeddedResourceLoader
    {
        /// <summary>
        /// Maps each key string to its entry. It is filled once in the static constructor and read
        /// by TryLookup. The default string comparer is ordinal and case-sensitive, so a lookup
        /// must match a key exactly, including letter case.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> FileNames;
        /// <summary>
        /// Reference to this assembly.
        /// </summary>
        private static System.Reflection.Assembly ResourceAssembly;

        /// <summary>
        /// Runs once, before any static member is first used, so FileNames and ResourceAssembly are
        /// set before TryLookup or OpenResource can run. If this constructor throws, every later
        /// access to the class raises TypeInitializationException.
        /// </summary>
        static EmbeddedResourceLoader()
        {
            // GetExecutingAssembly returns the assembly that contains this code, so resources are
            // resolved from the same assembly as the loader itself.
            ResourceAssembly = System.Reflection.Assembly.GetExecutingAssembly();

            FileNames = new System.Collections.Generic.Dictionary<string, string>();
            // Each Add pairs a key string with a value string, both produced by clm.aull from
            // integer keys. Dictionary.Add throws ArgumentException on a duplicate key, so if two
            // key calls yield the same string, the static constructor fails and the whole class
            // becomes unusable.
            FileNames.Add(clm.aull(-531512199), clm.aull(-531512256));
            FileNames.Add(clm.aull(-531511625), clm.aull(-531512299));
            FileNames.Add(clm.aull(-531512112), clm.aull(-531512135));
            FileNames.Add(clm.aull(-531511952), clm.aull(-531511971));
            FileNames.Add(clm.aull(-531512017), clm.aull(-531511812));
            FileNames.Add(clm.aull(-531511887), clm.aull(-531511928));
            FileNames.Add(clm.aull(-531512767), clm.aull(-531512815));
            FileNames.Add(clm.aull(-531512598), clm.aull(-531512647));
            FileNames.Add(clm.aull(-531512462), clm.aull(-531512505));
            FileNames.Add(clm.aull(-531512548), clm.aull(-531512365));
            FileNames.Add(clm.aull(-531512406), clm.aull(-531513246));
            FileNames.Add(clm.aull(-531513287), clm.aull(-531513331));
            FileNames.Add(clm.aull(-531513149), clm.aull(-531513189));
            FileNames.Add(clm.aull(-531513007), clm.aull(-531513029));
            FileNames.Add(clm.aull(-531513073), clm.aull(-531512866));
            FileNames.Add(clm.aull(-531512937), clm.aull(-531509662));
            FileNames.Add(clm.aull(-531509706), clm.aull(-531509747));
            FileNames.Add(clm.aull(-531509562), clm.aull(-531509601));
            FileNames.Add(clm.aull(-531509418), clm.aull(-531509462));
            FileNames.Add(clm.aull(-531509278), clm.aull(-531509320));
            FileNames.Add(clm.aull(-531510159), clm.aull(-531510199));
            FileNames.Add(clm.aull(-531510272), clm.aull(-531510061));
            FileNames.Add(clm.aull(-531510101), clm.aull(-531509899));
            FileNames.Add(clm.aull(-531509943), clm.aull(-531509989));
            FileNames.Add(clm.aull(-531509807), clm.aull(-531509848));
            FileNames.Add(clm.aull(-531510660), clm.aull(-531510711));
            FileNames.Add(clm.aull(-531510755), clm.aull(-531510576));
            FileNames.Add(clm.aull(-531510619), clm.aull(-531510409));
            FileNames.Add(clm.aull(-531510453), clm.aull(-531510527));
            FileNames.Add(clm.aull(-531510315), clm.aull(-531510384));
            FileNames.Add(clm.aull(-531511197), clm.aull(-531511244));
            FileNames.Add(clm.aull(-531511282), clm.aull(-531511079));
            FileNames.Add(clm.aull(-531511123), clm.aull(-531510913));
            FileNames.Add(clm.aull(-531510982), clm.aull(-531511034));
            FileNames.Add(clm.aull(-531510821), clm.aull(-531510873));
            FileNames.Add(clm.aull(-531515780), clm.aull(-531515848));
            FileNames.Add(clm.aull(-531515889), clm.aull(-531515701));
            FileNames.Add(clm.aull(-531515774), clm.aull(-531515560));
            FileNames.Add(clm.aull(-531515602), clm.aull(-531515421));
            FileNames.Add(clm.aull(-531515465), clm.aull(-531515514));
            FileNames.Add(clm.aull(-531516324), clm.aull(-531516370));
            FileNames.Add(clm.aull(-531516189), clm.aull(-531516235));
            FileNames.Add(clm.aull(-531516279), clm.aull(-531516069));
            FileNames.Add(clm.aull(-531516113), clm.aull(-531515926));
            FileNames.Add(clm.aull(-531515993), clm.aull(-531516806));
            FileNames.Add(clm.aull(-531516880), clm.aull(-531516923));
            FileNames.Add(clm.aull(-531516709), clm.aull(-531516761));
            FileNames.Add(clm.aull(-531516547), clm.aull(-531516599));
            FileNames.Add(clm.aull(-531516641), clm.aull(-531516455));
            FileNames.Add(clm.aull(-531516497), clm.aull(-531517343));
            FileNames.Add(clm.aull(-531517383), clm.aull(-531517426));
            FileNames.Add(clm.aull(-531517241), clm.aull(-531517292));
            FileNames.Add(clm.aull(-531517080), clm.aull(-531517136));
            FileNames.Add(clm.aull(-531517180), clm.aull(-531516956));
            FileNames.Add(clm.aull(-531517000), clm.aull(-531513744));
            FileNames.Add(clm.aull(-531513785), clm.aull(-531513811));
            FileNames.Add(clm.aull(-531513630), clm.aull(-531513696));
            FileNames.Add(clm.aull(-531513475), clm.aull(-531513533));
            FileNames.Add(clm.aull(-531513576), clm.aull(-531513386));
            FileNames.Add(clm.aull(-531513453), clm.aull(-531514270));
            FileNames.Add(clm.aull(-531514309), clm.aull(-531514368));
            FileNames.Add(clm.aull(-531514156), clm.aull(-531514195));
            // This is the last of 63 Add calls, so when all keys differ the map holds 63 entries.
            FileNames.Add(clm.aull(-531514009), clm.aull(-531514053));
        }

        /// <summary>
        /// Gets the mapped entry for the specified file name.
        /// </summary>
        /// <param name="fileName">The name to look up.</param>
        /// <returns>The mapped value, or null if there is none.</returns>
        public static string TryLookup(string fileName)
        {
            // A single hash lookup does the work. A null fileName makes TryGetValue throw
            // ArgumentNullException instead of returning null, so callers must pass a non-null
            // name.
            if (FileNames.TryGetValue(fileName, out var entry))
                return entry;

            // An unknown name yields null rather than an exception, so callers need a null check
            // before using the result.
            return null;
        }

        /// <summary>
        /// Opens the embedded resource stream for the given name.
        /// </summary>
        /// <param name="resource">Requests the stream name.</param>
        /// <returns>The resource stream, or null.</returns>
        public static System.IO.Stream OpenResource(string resource)
        {
            // When eqiy returns false the method stops here with null, and no substring or
            // resource call is made.
            if (!eqiy(resource))
                return null;

            // Keeps only the text after the last '/'. For "a/b/c.txt", LastIndexOf gives 3, so
            // Substring(4) yields "c.txt". With no slash, LastIndexOf gives -1 and Substring(0)
            // keeps the whole string. A trailing '/' leaves an empty name.
            string filePath = resource.Substring(resource.LastIndexOf('/') + 1);

            // The trimmed name is formatted into a template from clm.aull, then passed with a
            // second clm.aull string and ResourceAssembly to mbz.cyzc, whose result is returned as
            // is. string.Format throws FormatException if the template refers to more than one
            // argument.
            return mbz.cyzc(string.Format(clm.aull(-531513863),
                filePath), clm.aull(-531513875),
                ResourceAssembly);
        }
    }
}
