/*
 * Base resource handle whose subclasses must implement release and flush.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Cache;

internal abstract class ResourceHandleBase
{
    public abstract void Release();


    public abstract void Flush();
}
