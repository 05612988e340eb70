/*
 * Combines IMeasurable, ILayoutElement, IDisposable and rkm with integer width and height getters
 * and setters.
 */
using System;

interface IDimensionHolder : IMeasurable, ILayoutElement, IDisposable, rkm
{
    int GetWidth();
    
    void SetWidth(int p0);
    
    int GetHeight();
    
    void SetHeight(int p0);
}
