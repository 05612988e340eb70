/*
 * Holds an Aspose.Diagram load file format fixed at construction; it is read through LoadFormat,
 * and the setter is private.
 */
using Aspose.Diagram;

internal sealed class LoadFormatHolder
{
    private Aspose.Diagram.LoadFileFormat loadFormat;
    public LoadFormatHolder(Aspose.Diagram.LoadFileFormat loadFormat)
    {
        this.loadFormat = loadFormat;
    }

    public Aspose.Diagram.LoadFileFormat LoadFormat()
    {
        return this.loadFormat;
    }

    private void SetLoadFormat(Aspose.Diagram.LoadFileFormat value)
    {
        this.loadFormat = value;
    }
}
