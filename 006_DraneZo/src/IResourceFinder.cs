using System;

#pragma warning disable 1591

internal interface IResourceFinder : IResourceResolver, IDisposable
{
    /// <summary>
    /// A disposable resolver that looks resources up by name.
    /// </summary>
    ResourceEntry Find(string name);
}
