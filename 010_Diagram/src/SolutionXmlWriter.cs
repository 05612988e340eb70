//.net

//own
using Aspose.Diagram;

/// <summary>
/// This is the handler class for writing solution collection.
/// </summary>
internal sealed class SolutionXmlWriter
{
    /// <summary>
    /// The diagram
    /// </summary>
    private Diagram _Diagram;

    /// <summary>
    /// The SolutionXML object to be written.
    /// </summary>
    private SolutionXML _Solution;

    /// <summary>
    /// The element writer.
    /// </summary>
    private XmlStreamWriter _xwlElement;

    /// <summary>
    /// Writes a single SolutionXML object as one element using the given writer.
    /// </summary>
    internal SolutionXmlWriter(Diagram dgm, SolutionXML solution, XmlStreamWriter xwl)
    {
        this._Diagram = dgm;
        this._Solution = solution;
        this._xwlElement = xwl;
    }
    /// <summary>
    /// This function writes the Solution collection node contents.
    /// </summary>
    internal void WriteSolution()
    {
        // write the Solution element
        this._xwlElement.StartElement(StringTable.GetString2(-231435902));
        // write name attribute
        this._xwlElement.WriteNonEmptyAttribute(StringTable.GetString2(-231419173), this._Solution.Name);

        // write string content
        this._xwlElement.WriteRawMarkup(this._Solution.XmlValue);

        // end element
        this._xwlElement.EndEmptyOrFullElement();
    }
}
