/*
 * Opens streams over resources embedded in the executing assembly. A static constructor fills
 * resourceAssembly and a table of looked-up string pairs once, before the loader is first used.
 * OpenResourceStream checks the requested path with ghhq and returns null when that check fails.
 * Otherwise it keeps only the last path segment, formats it into a looked-up template, and asks
 * kob.cvlq to open that name from resourceAssembly. Callers must handle the null result for
 * rejected paths.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal static class EmbeddedResources
{
    internal static partial class EmbeddedResourceLoader
    {
        /// <summary>
        /// Filled only in the static constructor; every key and value comes from
        /// ResourceLookup.etmo, so that lookup must work during type initialization.
        /// </summary>
        private static readonly Dictionary<string, string> resourceNames;
        /// <summary>
        /// Set to Assembly.GetExecutingAssembly(), the assembly containing this loader, and passed
        /// on every open.
        /// </summary>
        private static Assembly resourceAssembly;

        /// <summary>
        /// The runtime runs this once, before any static member of the loader is used, so both
        /// fields are set before OpenResourceStream can run.
        /// </summary>
        static EmbeddedResourceLoader()
        {
            resourceAssembly = Assembly.GetExecutingAssembly();
            // The collection initializer calls Add for each pair; a repeated key would throw
            // ArgumentException here, which surfaces as a TypeInitializationException on first use
            // of the loader.
            resourceNames = new Dictionary<string, string>
            {
                { ResourceLookup.etmo(488298787), ResourceLookup.etmo(488299204) },
                { ResourceLookup.etmo(488298613), ResourceLookup.etmo(488299167) },
                { ResourceLookup.etmo(488299092), ResourceLookup.etmo(488299107) },
                { ResourceLookup.etmo(488299060), ResourceLookup.etmo(488299463) },
                { ResourceLookup.etmo(488299413), ResourceLookup.etmo(488299424) },
                { ResourceLookup.etmo(488299387), ResourceLookup.etmo(488299276) },
                { ResourceLookup.etmo(488299723), ResourceLookup.etmo(488299675) },
                { ResourceLookup.etmo(488299602), ResourceLookup.etmo(488299619) },
                { ResourceLookup.etmo(488299578), ResourceLookup.etmo(488299981) },
                { ResourceLookup.etmo(488299904), ResourceLookup.etmo(488299865) },
                { ResourceLookup.etmo(488299794), ResourceLookup.etmo(488299818) },
                { ResourceLookup.etmo(488300259), ResourceLookup.etmo(488300215) },
                { ResourceLookup.etmo(488300105), ResourceLookup.etmo(488300033) },
                { ResourceLookup.etmo(488300507), ResourceLookup.etmo(488300513) },
                { ResourceLookup.etmo(488300469), ResourceLookup.etmo(488300358) },
                { ResourceLookup.etmo(488300317), ResourceLookup.etmo(488300330) },
                { ResourceLookup.etmo(488296702), ResourceLookup.etmo(488296631) },
                { ResourceLookup.etmo(488296526), ResourceLookup.etmo(488296453) },
                { ResourceLookup.etmo(488296926), ResourceLookup.etmo(488296850) },
                { ResourceLookup.etmo(488296874), ResourceLookup.etmo(488296828) },
                { ResourceLookup.etmo(488296763), ResourceLookup.etmo(488297203) },
                { ResourceLookup.etmo(488297092), ResourceLookup.etmo(488297049) },
                { ResourceLookup.etmo(488296977), ResourceLookup.etmo(488297023) },
                { ResourceLookup.etmo(488297459), ResourceLookup.etmo(488297345) },
                { ResourceLookup.etmo(488297307), ResourceLookup.etmo(488297324) },
                { ResourceLookup.etmo(488297248), ResourceLookup.etmo(488297715) },
                { ResourceLookup.etmo(488297607), ResourceLookup.etmo(488297556) },
                { ResourceLookup.etmo(488297583), ResourceLookup.etmo(488297533) },
                { ResourceLookup.etmo(488297969), ResourceLookup.etmo(488297867) },
                { ResourceLookup.etmo(488297823), ResourceLookup.etmo(488297748) },
                { ResourceLookup.etmo(488297769), ResourceLookup.etmo(488298232) },
                { ResourceLookup.etmo(488298166), ResourceLookup.etmo(488298051) },
                { ResourceLookup.etmo(488298007), ResourceLookup.etmo(488298021) },
                { ResourceLookup.etmo(488298466), ResourceLookup.etmo(488298382) },
                { ResourceLookup.etmo(488298305), ResourceLookup.etmo(488298349) },
                { ResourceLookup.etmo(488298272), ResourceLookup.etmo(488286460) },
                { ResourceLookup.etmo(488286389), ResourceLookup.etmo(488286321) },
                { ResourceLookup.etmo(488286218), ResourceLookup.etmo(488286684) },
                { ResourceLookup.etmo(488286614), ResourceLookup.etmo(488286633) },
                { ResourceLookup.etmo(488286589), ResourceLookup.etmo(488286478) },
                { ResourceLookup.etmo(488286912), ResourceLookup.etmo(488286870) },
                { ResourceLookup.etmo(488286889), ResourceLookup.etmo(488286847) },
                { ResourceLookup.etmo(488286771), ResourceLookup.etmo(488287169) },
                { ResourceLookup.etmo(488287125), ResourceLookup.etmo(488287058) },
                { ResourceLookup.etmo(488287085), ResourceLookup.etmo(488287010) },
                { ResourceLookup.etmo(488287476), ResourceLookup.etmo(488287375) },
                { ResourceLookup.etmo(488287297), ResourceLookup.etmo(488287341) },
                { ResourceLookup.etmo(488287271), ResourceLookup.etmo(488287731) },
                { ResourceLookup.etmo(488287621), ResourceLookup.etmo(488287555) },
                { ResourceLookup.etmo(488287509), ResourceLookup.etmo(488287531) },
                { ResourceLookup.etmo(488287971), ResourceLookup.etmo(488287926) },
                { ResourceLookup.etmo(488287821), ResourceLookup.etmo(488287768) },
                { ResourceLookup.etmo(488287788), ResourceLookup.etmo(488288244) },
                { ResourceLookup.etmo(488288136), ResourceLookup.etmo(488288168) },
                { ResourceLookup.etmo(488288124), ResourceLookup.etmo(488288052) },
                { ResourceLookup.etmo(488284365), ResourceLookup.etmo(488284311) },
                { ResourceLookup.etmo(488284330), ResourceLookup.etmo(488284260) },
                { ResourceLookup.etmo(488284199), ResourceLookup.etmo(488284617) },
                { ResourceLookup.etmo(488284572), ResourceLookup.etmo(488284510) },
                { ResourceLookup.etmo(488284441), ResourceLookup.etmo(488284458) },
                { ResourceLookup.etmo(488284897), ResourceLookup.etmo(488284804) },
                { ResourceLookup.etmo(488284760), ResourceLookup.etmo(488284695) },
                { ResourceLookup.etmo(488284717), ResourceLookup.etmo(488285153) }
            };
        }

        /// <summary>
        /// Opens a resource as a stream.
        /// </summary>
        /// <param name="resourcePath">Full path to resource.</param>
        /// <returns>Stream, or null if the resource is unknown.</returns>
        public static Stream OpenResourceStream(string resourcePath)
        {
            // A path that ghhq rejects ends the call with null before any string work or assembly
            // access.
            if(!ghhq(resourcePath))
            {
                return null;
            }
            // LastIndexOf returns -1 when there is no '/', so Substring(0) keeps the whole string:
            // "a/b/c.txt" gives "c.txt", and "c.txt" stays "c.txt".
            var resourceName = resourcePath.Substring(resourcePath.LastIndexOf('/') + 1);
            // Only the trimmed name, not the folders of resourcePath, goes into the formatted file
            // name, so two paths with the same last segment open the same resource.
            var resourceFile = string.Format(ResourceLookup.etmo(488285091), resourceName);
            // The second looked-up string and resourceAssembly are passed along with the file
            // name; the stream comes straight from kob.cvlq and is returned without further
            // checks.
            var stream = kob.cvlq(resourceFile, ResourceLookup.etmo(488285015), resourceAssembly);
            // The caller owns the returned stream; this method keeps no reference to it.
            return stream;
        }
    }
}
