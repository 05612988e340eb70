/*
 * Holds writer settings (label, indentation, auto-flush, indent size and decimal places) and hands
 * writer creation to a subclass. The constructor sets indent size 7 and decimal places 3;
 * indentation and indent size have private setters, so only this class can change them.
 * CreateWriter is sealed and calls the abstract CreateWriter2, so subclasses decide which writer
 * is built and receive the TextWriter as given.
 */
using System.IO;

internal abstract class WriterOptions : WriterFactory
{
    private string m_label;

    private bool m_indented;

    private bool m_autoFlush;
    private int m_indentSize;
    private int m_decimalPlaces;

    protected abstract ChildRendererBase CreateWriter2(TextWriter textWriter);

    protected WriterOptions()
    {
        this.SetIndentSize(7);

        this.SetDecimalPlaces(3);
    }

    public string GetLabel()
    {
        return m_label;
    }

    public void SetLabel(string value)
    {
        m_label = value;
    }

    public bool GetIndented()
    {
        return m_indented;
    }

    private void SetIndented(bool value)
    {
        m_indented = value;
    }

    public bool GetAutoFlush()
    {
        return m_autoFlush;
    }

    public void SetAutoFlush(bool value)
    {
        m_autoFlush = value;
    }

    public int GetIndentSize()
    {
        return m_indentSize;
    }

    private void SetIndentSize(int value)
    {
        m_indentSize = value;
    }

    public int GetDecimalPlaces()
    {
        return m_decimalPlaces;
    }

    public void SetDecimalPlaces(int value)
    {
        m_decimalPlaces = value;
    }

    protected internal sealed override ContentWriter4 CreateWriter(TextWriter textWriter)
    {
        return this.CreateWriter2(textWriter);
    }
}
