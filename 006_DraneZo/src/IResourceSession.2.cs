/*
 * Disposable session whose Open call yields an rlx.
 */
using System;

[ComponentVersion(AttributeTarget.Version2)]
internal interface IResourceSession : IDisposable
{
    rlx Open();
}
