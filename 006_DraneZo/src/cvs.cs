/*
 * An abstract exporter base routes CreatePrinter to the subclass's CreateEncoder and holds title,
 * hidden, precision and scale settings, with precision 7 and scale 3 by default. RenderHooks
 * provides virtual hooks that do nothing unless overridden.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Collections.Generic;

internal abstract class ExporterBaseImpl : WriterFactory2
{
    #region Instance methods

    protected ExporterBaseImpl()
    {
        SetPrecision(7);
        SetScale(3);
    }

    /// <summary>
    /// Sealed, so subclasses supply the encoder only through CreateEncoder.
    /// </summary>
    protected internal sealed override EncoderBase CreatePrinter(System.IO.TextWriter writer)
    {
        return this.CreateEncoder(writer);
    }

    #endregion Instance methods

    #region Instance properties

    public string GetTitle()
    {
        return this.title;
    }

    public void SetTitle(string value)
    {
        this.title = value;
    }

    public bool IsFinished()
    {
        return this.finished;
    }

    public bool IsHidden()
    {
        return this.hidden;
    }

    public void SetHidden(bool value)
    {
        this.hidden = value;
    }

    public int GetPrecision()
    {
        return this.precision;
    }

    /// <summary>
    /// Private, so after construction precision stays 7 unless this class changes it.
    /// </summary>
    private void SetPrecision(int value)
    {
        this.precision = value;
    }

    public int GetScale()
    {
        return this.scale;
    }

    public void SetScale(int value)
    {
        this.scale = value;
    }

    #endregion Instance properties

    #region Abstract methods

    protected abstract ContentEncoder CreateEncoder(System.IO.TextWriter writer);

    #endregion Abstract methods

    #region Instance fields

    private string title;
    private bool finished;
    private bool hidden;
    private int precision;
    private int scale;

    #endregion Instance fields
}

internal class RenderHooks
{
    #region Instance methods

    /// <summary>
    /// By default this returns false whatever the nodes, index or force flag.
    /// </summary>
    protected virtual bool CanContinue(List<Node2> nodes, int index, bool force)
    {
        return false;
    }

    protected virtual void OnFinish()
    {
    }

    #endregion Instance methods
}
