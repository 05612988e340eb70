using System;

/// <summary>
/// A disposable resource type identified by a string.
/// </summary>
[ComponentFlags(SpecLevel.Level2)]
interface IResourceHandle : IResourceType, IDisposable
{
    string GetIdentifier();
}
