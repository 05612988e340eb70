/*
 * Drawing context whose path calls (MoveTo, LineTo, CurveTo, AddRect, ClosePath) feed fill and
 * stroke, directly or through a brush, alongside clip state, an IMatrix stack and many
 * parameterless lifecycle calls.
 */
using System;
using System.Collections.Generic;

internal interface IDrawingContext2 : IHandlerRegistry, IDisposable
{
    /// <summary>
    /// Clip state is split into a flag and an IOperatorSource, each with its own setter.
    /// </summary>
    bool IsClipped();

    void SetClipped(bool arg0);

    IOperatorSource GetClip();

    void SetClip(IOperatorSource arg0);

    gwf GetPath();

    bool IsFilled();

    int GetStrokeWidth();

    int GetDashCount();

    /// <summary>
    /// Save, Restore and ResetTransform sit beside GetStates and SetStates, which swap the whole
    /// IMatrix stack.
    /// </summary>
    void Save();

    void Restore();

    void ResetTransform();

    Stack<IMatrix> GetStates();

    void SetStates(Stack<IMatrix> arg0);

    fym GetText();

    IGraphicsState GetImage();

    gis GetFontInfo();

    xdw GetDevice();

    IPropertyMap GetPen();

    void EndGroup();

    void Flush();

    void Begin();

    void End();

    void Reset();

    void Invalidate();

    void Resume();

    void Suspend();

    void BeginGroup();

    void Commit();

    void Finish();

    void SetAntialias(bool arg0);

    void Lock();

    void Unlock();

    void Prepare();

    /// <summary>
    /// Redeclared with new, so a class implementing this and IDisposable explicitly can give the
    /// two Dispose calls separate bodies.
    /// </summary>
    new void Dispose();

    void CurveTo(float arg0, float arg1, float arg2, float arg3, float arg4, float arg5);

    void ClosePath();

    void Fill();

    /// <summary>
    /// Brush calls take an IStateFlags2; FillRect also takes an IByteHolder.
    /// </summary>
    void SetBrush(IStateFlags2 arg0);

    void FillWithBrush(IStateFlags2 arg0);

    void FillRect(IStateFlags2 arg0, IByteHolder arg1);

    void StrokeWithBrush(IStateFlags2 arg0);

    void Stroke();

    void Clear();

    void MoveTo(float arg0, float arg1);

    void Transform(float arg0, float arg1, float arg2, float arg3, float arg4, float arg5);

    void LineTo(float arg0, float arg1);

    void AddRect(float arg0, float arg1, float arg2, float arg3);

    void DrawQuad(ILayoutState arg0, grg arg1);

    void Translate(float arg0, float arg1);

    void DrawPath(gwf arg0);

    void DrawPathClipped(gwf arg0, IByteHolder arg1);

    void ApplyShadow(IBatchControl arg0);

    void DrawText(string arg0);

    void Finalize();
}
