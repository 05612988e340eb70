/*
 * Base class for XML markup generators. Subclasses supply CheckPrerequisites and
 * GenerateXmlInternal. GenerateText and GenerateXml wrap that step in a fixed sequence: check that
 * the document is set, open the root and write the header and document-info elements, run the
 * subclass step, write a page marker, then close the root. Callers must assign Document and
 * ResultWriter first; Args is checked only when a subclass calls VerifyArgs. After generation a
 * writer on a file stream is closed, while any other writer is only flushed.
 */
using System;
using System.Text;
using System.Xml;
using DraneZo;

/// <summary>
/// Contains utility methods for markup generation.
/// </summary>
abstract internal class JobBase : IDocumentHolder
{
    /// <summary>
    /// Gets the pdf document.
    /// </summary>
    protected Document document;

    /// <summary>
    /// Gets the output XML structure.
    /// </summary>
    protected XmlTextWriter resultWriter;

    /// <summary>
    /// Additional parameters.
    /// </summary>
    protected object[] args;

    /// <summary>
    /// Generates the document markup.
    /// </summary>
    protected abstract bool CheckPrerequisites();

    /// <summary>
    /// Generates the XML.
    /// </summary>
    protected abstract bool GenerateXmlInternal();

    /// <summary>
    /// Gets or sets the pdf document.
    /// </summary>
    public Document Document
    {
        get { return this.document; }
        set { this.document = value; }
    }

    /// <summary>
    /// Gets or sets the output XML structure.
    /// </summary>
    public XmlTextWriter ResultWriter
    {
        get { return resultWriter; }
        set { resultWriter = value; }
    }

    /// <summary>
    /// Gets or sets additional parameters.
    /// </summary>
    public object[] Args
    {
        get { return args; }
        set { args = value; }
    }

    /// <summary>
    /// Verifies if the class fields are set.
    /// </summary>
    protected void VerifyCofiguration()
    {
        // Only the document is checked here; a missing ResultWriter shows up at the first write
        // instead.
        if (this.document == null)
        {
            throw new NullReferenceException("document is not set");
        }
    }

    protected void VerifyArgs()
    {
        if (args == null)
        {
            throw new NullReferenceException("args is not set");
        }
    }

    /// <summary>
    /// Opens a root element that stays open until EndDocument. aSource picks one of two values for
    /// an attribute: GenerateText passes true and GenerateXml passes false. The info element, built
    /// from the version, file name and page count, is closed here, so later content sits directly
    /// under the root.
    /// </summary>
    protected void StartDocument(bool aSource)
    {
        ResultWriter.WriteStartElement(StringDecoder2.GetString(1581103371));
        ResultWriter.WriteAttributeString(StringDecoder2.GetString(1580722739), StringDecoder2.GetString(1581103386));
        ResultWriter.WriteAttributeString(StringDecoder2.GetString(1581103404), aSource ? StringDecoder2.GetString(1581103420) : StringDecoder2.GetString(1581103480));
        ResultWriter.WriteElementString(StringDecoder2.GetString(1580572469), StringDecoder2.GetString(1581103567));
        // The timestamp is local time formatted with the current culture.
        ResultWriter.WriteElementString(StringDecoder2.GetString(1580676530), DateTime.Now.ToString());
        ResultWriter.WriteStartElement(StringDecoder2.GetString(1580459718));
        ResultWriter.WriteAttributeString(StringDecoder2.GetString(1581236023), this.document.Version.ToString());
        ResultWriter.WriteAttributeString(StringDecoder2.GetString(1580722739), this.document.FileName);
        ResultWriter.WriteAttributeString(StringDecoder2.GetString(1580717382), this.document.Pages.Count.ToString());
        ResultWriter.WriteEndElement();
    }

    /// <summary>
    /// Closes the root element opened by StartDocument, so each StartDocument needs exactly one
    /// EndDocument.
    /// </summary>
    protected void EndDocument()
    {
        ResultWriter.WriteEndElement();
        CloseDocument();
    }

    private void CloseDocument()
    {
        // Close also closes the underlying file. Other streams are only flushed, so the caller can
        // still read them afterwards.
        if (ResultWriter.BaseStream is System.IO.FileStream) ResultWriter.Close();
        else ResultWriter.Flush();
    }

    protected void NewPage()
    {
        // InvalidPage writes the same empty element but with a different second part, so readers
        // tell the two markers apart by the full name.
        ResultWriter.WriteStartElement(string.Format("{0} {1}", StringDecoder2.GetString(1581103404), StringDecoder2.GetString(1580240953)));
        ResultWriter.WriteEndElement();
    }

    protected void InvalidPage()
    {
        ResultWriter.WriteStartElement(string.Format("{0} {1}", StringDecoder2.GetString(1581103404), "Invalid"));
        ResultWriter.WriteEndElement();
    }

    protected void AddContentToXml(string element, string attribute, string value)
    {
        ResultWriter.WriteStartElement(element);
        // The attribute is written only when both attribute and value are non-null; if either is
        // null, an empty element is written.
        if (attribute != null && value != null)
        {
            ResultWriter.WriteAttributeString(attribute, value);
        }
        ResultWriter.WriteEndElement();
    }

    /// <summary>
    /// The page marker and the closing are written whatever CheckPrerequisites returns; its result
    /// is only passed back to the caller.
    /// </summary>
    public virtual bool GenerateText()
    {
        this.VerifyCofiguration();
        this.StartDocument(true);
        bool hasResults = this.CheckPrerequisites();
        this.NewPage();
        this.EndDocument();
        return hasResults;
    }

    public virtual bool GenerateXml()
    {
        this.VerifyCofiguration();

        this.StartDocument(false);

        bool hasResults = this.GenerateXmlInternal();
        // On failure the invalid marker replaces the normal page marker, but the document is
        // closed in both branches.
        if (hasResults)
        {
            this.NewPage();
            this.EndDocument();
        }
        else
        {
            this.InvalidPage();
            this.EndDocument();
        }
        return hasResults;
    }

    /// <summary>
    /// When Pages is null or empty, writes an empty marker element and returns false, leaving it to
    /// the caller to stop.
    /// </summary>
    protected bool VerifyDocument()
    {
        if (this.document.Pages != null && this.document.Pages.Count > 0)
        {
            return true;
        }
        else
        {
            AddContentToXml(StringDecoder2.GetString(1581036335), null, null);
            return false;
        }
    }
}
