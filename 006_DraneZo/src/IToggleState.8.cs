/*
 * Node container adding enabled and active flags, each with a getter and a setter.
 */
using System;

using DraneZo;

internal interface IToggleState : INodeContainer, INode2, IDisposable
{
    bool IsEnabled();

    void SetEnabled(bool enabled);

    bool IsActive();

    void SetActive(bool active);
}
