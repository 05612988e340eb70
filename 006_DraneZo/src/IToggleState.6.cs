/*
 * A disposable toggle with settable active and lock flags.
 */
using System;
internal interface IToggleState : IContainerNode2, IInputSource, IDisposable
{
    bool IsActive();
    void SetActive(bool active);
    bool IsLocked2();
    void SetLocked2(bool locked);
}
