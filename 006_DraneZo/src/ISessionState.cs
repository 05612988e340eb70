/*
 * Disposable session state with a settable index, an active flag, int start and end, and minimum
 * and maximum LayoutLength.
 */
using System;

internal interface ISessionState : IResource, IContentSession, IElementNode3, IDisposable
{
    int GetIndex();
    void SetIndex(int value);
    LayoutLength GetMinLength();
    void SetMinLength(LayoutLength value);
    bool IsActive();
    void SetActive(bool value);
    int GetStart();
    void SetStart(int value);
    int GetEnd();
    void SetEnd(int value);
    LayoutLength GetMaxLength();
    void SetMaxLength(LayoutLength value);
}
