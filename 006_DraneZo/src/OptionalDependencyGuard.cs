/*
 * Loads the listed assemblies at most once, using double-checked locking so that later calls skip
 * the lock.
 */
using System.Runtime.Versioning;

internal static class OptionalDependencyGuard {

    private static bool loaded;

    private static readonly string[] assemblyNames = new string[1] { StringDecoder2.GetString(1580951137) };

    private static readonly object syncRoot = new object();

    internal static void EnsureLoaded() {
        if (loaded) {
            return;
        }
        lock (syncRoot) {
            // Checked again under the lock so that a thread which waited does not load a second
            // time.
            if (loaded) {
                return;
            }
            DependencyLoader.EnsureAssemblies(assemblyNames, DependencyErrors.CreateMissingDependencyException);
            loaded = true;
        }
    }
}
