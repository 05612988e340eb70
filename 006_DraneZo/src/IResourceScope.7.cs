/*
 * Internal-only disposable scope that gives a graphics session and a settable target, and reports
 * through IsOpen whether it is open.
 */
using System;

[ComponentVersion(AttributeTarget.Internal)]
internal interface IResourceScope : IDisposable
{
    IGraphicsContext2 GetSession();
    ITarget GetTarget();
    void SetTarget(ITarget target);
    bool IsOpen();
}
