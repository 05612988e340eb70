/*
 * Holds a tree node and a codec for derived classes, using Codec2.cjmm when the constructor is
 * given a null codec. Dispose clears both through the virtual ReleaseResources, so GetCodec
 * returns null afterwards and EncodeShort must not be called then.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true), Priority(PriorityLevel.Medium)]
internal abstract class DisposableContext : IDisposable
{
    private TreeNode context;
    private Codec2 codec;


    protected DisposableContext(TreeNode context, Codec2 codec)
    {
        SetContext(context);
        SetCodec(codec ?? Codec2.cjmm);
    }

    public TreeNode GetContext()
    {
        return context;
    }

    private void SetContext(TreeNode value)
    {
        context = value;
    }

    public Codec2 GetCodec()
    {
        return codec;
    }

    private void SetCodec(Codec2 value)
    {
        codec = value;
    }

    public void Dispose()
    {
        ReleaseResources(true);
    }

    protected short EncodeShort(TreeNode node)
    {
        return GetCodec().__n66e5041aa197c3c043f85e78(node);
    }

    /// <summary>
    /// Overrides should call this base so the shared fields are cleared; with disposing false
    /// nothing is cleared.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
        if (disposing)
        {
            SetContext(null);
            SetCodec(null);
        }
    }
}
