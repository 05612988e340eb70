/// <summary>
/// Abstract base with two cleanup steps, Cleanup and Release.
/// </summary>
internal abstract class ResourceCleanerBase
    {
        public abstract void Cleanup();

        public abstract void Release();
    }
