/*
 * Measurable, disposable layout element with getter and setter pairs for available and selected
 * flags.
 */
using System;

interface IToggleState : IMeasurable, ILayoutElement, IDisposable
{
    
    bool IsAvailable();
    
    void SetAvailable(bool p0);
    
    bool IsSelected();

    void SetSelected(bool p0);
}
