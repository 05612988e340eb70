/*
 * Keeps the most recent exception for each thread and turns its stack trace into a list of frame
 * entries. SetException stores the exception. CurrentStackTrace builds a StackTrace with file
 * information from it, or returns null if none is stored. BuildFrames then walks that trace,
 * skipping the requested number of leading frames.
 */
using System;
using System.Diagnostics;

internal sealed class ExceptionCapture : MemberAccessor
{
    /// <summary>
    /// ThreadStatic gives each thread its own slot. Reading it through CurrentStackTrace never
    /// clears it.
    /// </summary>
    [ThreadStatic]
    public static Exception LastException;

    public ExceptionCapture()
    {
        InitializeCapture(this);
    }

    protected static void InitializeCapture(ExceptionCapture capture)
    {
    }

    public static void SetException(object exception)
    {
        // The cast throws InvalidCastException for a non-Exception object. A null argument clears
        // the slot.
        LastException = (Exception)exception;
    }

    public static StackTrace CurrentStackTrace()
    {
        Exception ex = LastException;
        if (ex == null)
        {
            return null;
        }

        Exception exception = ex;
        return new StackTrace(exception, fNeedFileInfo: true);
    }

    public static ElementList3<object> BuildFrames(StackTrace trace, Tolerance<int> skip)
    {
        // The skip count applies only when ctdq is set; otherwise no frames are skipped.
        int num = (skip.ctdq ? skip.ctdp : 0);
        ElementList3<object> result = new ElementList3<object>(new object[0]);
        if (trace == null)
        {
            return result;
        }

        int num2 = 0;
        int num3 = 0;
        int frameCount = trace.FrameCount;
        while (num3 < frameCount)
        {
            int index = num3++;
            StackFrame frame = trace.GetFrame(index);
            System.Reflection.MethodBase method = frame.GetMethod();
            // Frames with no method are dropped without counting toward the skip, because the &&
            // short-circuits before num2++ runs. For skip 2 and frames A, (no method), B, C: A and
            // B are skipped and C is added.
            if (method == null || num > num2++)
            {
                continue;
            }

            njm o = njm.didi(method.ReflectedType.ToString(), method.Name);
            string fileName = frame.GetFileName();
            int fileLineNumber = frame.GetFileLineNumber();
            // A frame with a file name or a positive line number gets that location attached
            // through didh; otherwise the bare entry is added.
            if (fileName != null || fileLineNumber > 0)
            {
                result.Add(njm.didh(o, fileName, fileLineNumber, default(Tolerance<int>)));
            }
            else
            {
                result.Add(o);
            }
        }

        return result;
    }
}
