using System;
using System.Xml;
using System.IO;
using DraneZo;

/// <summary>
/// Exports pdf document infromation to XML format.
/// </summary>
internal abstract class DocumentWriter : IReportWriter
{
	/// <summary>
	/// Pdf document
	/// </summary>
	protected Document document;

	/// <summary>
	/// Xml writer
	/// </summary>
	protected XmlTextWriter writer;

	/// <summary>
	/// Arguments
	/// </summary>
	protected object[] arguments;

	/// <summary>
	/// Exports the pdf document
	/// </summary>
	/// <returns></returns>
	protected abstract bool ExecuteBody();

	/// <summary>
	/// Imports the pdf document
	/// </summary>
	/// <returns></returns>
	protected abstract bool ExecuteAlternate();
    /// <summary>
    /// Gets or sets the document
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
	public Document GetDocument()
	{
		return document;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public void SetDocument(Document value)
	{
		document = value;
	}

    /// <summary>
    /// Gets or sets the xml writer
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
	public XmlTextWriter GetXmlWriter()
	{
		return writer;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public void SetXmlWriter(XmlTextWriter value)
	{
		writer = value;
	}

    /// <summary>
    /// Gets or sets the arguments
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
	public object[] GetArguments()
	{
		return arguments;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public void SetArguments(object[] value)
	{
		arguments = value;
	}

	protected void EnsureDocument()
	{
		if (document == null) 
		{
			// This runs before WriteHeader, so a missing document throws before anything has been
			// written.
			throw new NullReferenceException(StringTable3.fnyf(-1479640034));
		}
	}

	/// <summary>
	/// Checks that the XML data is associated with the pdf document.
	/// </summary>
	/// <remarks>
	/// if (object[] == null) throw NullReferenceException
	/// </remarks>
	protected void EnsureItems()
	{
		if (arguments == null) 
		{
			throw new NullReferenceException(StringTable3.fnyf(-1480542979));
		}
	}

	/// <summary>
	/// Writes the header (metadata section)
	/// </summary>
	/// <param name="exporting">The value, specyfing whether 
	/// the document is exporting or importing.</param>
	protected void WriteHeader(bool exporting)
	{
		// This element stays open after the method returns, and WriteFooter closes it. Each header
		// call must be paired with exactly one footer call, or the XML is unbalanced.
		writer.WriteStartElement(StringTable3.fnyf(-1480345829));
		writer.WriteAttributeString(StringTable3.fnyf(-1479930316), StringTable3.fnyf(-1480345846));
		writer.WriteAttributeString(StringTable3.fnyf(-1480345804), exporting ? 
			StringTable3.fnyf(-1480345820) : StringTable3.fnyf(-1480345752));
		writer.WriteElementString(StringTable3.fnyf(-1480035149), StringTable3.fnyf(-1480345641));
		// DateTime.Now gives local time, and ToString uses the current culture, so this text
		// differs between machines and regional settings.
		writer.WriteElementString(StringTable3.fnyf(-1479880265), DateTime.Now.ToString());
			
		writer.WriteStartElement(StringTable3.fnyf(-1479639218));
		writer.WriteAttributeString(StringTable3.fnyf(-1480436260), document.Version.ToString());
		writer.WriteAttributeString(StringTable3.fnyf(-1479930316), document.FileName);
		writer.WriteAttributeString(StringTable3.fnyf(-1479922013), 
			document.Pages.Count.ToString());
		writer.WriteEndElement();
	}

	/// <summary>
	/// Writes the footer (metadata section)
	/// </summary>
	protected void WriteFooter()
	{
		writer.WriteEndElement();

		CompleteWriting(); 
	}

	/// <summary>
	/// Completes writing xml doc - closing the stream and flushing the xml data.
	/// </summary>
	/// <remarks>
	/// The writer is closed when its base stream is a file stream;
	/// otherwise it is only flushed.
	/// </remarks>
	private void CompleteWriting()
	{
		// XmlTextWriter.Close also closes the underlying stream. A file is closed once the report
		// ends, while any other stream is only flushed and stays usable by the caller.
		if (writer.BaseStream is FileStream)
		{
			writer.Close();
		} 
		else 
		{
			writer.Flush();
		}
	}

	/// <summary>
	/// Writes the success element.
	/// </summary>
	protected void WriteSuccessBlock()
	{
		// Both the success and failure element names come from the same format pattern and the
		// same first part. Only the last part tells them apart.
		writer.WriteStartElement(string.Format(StringTable3.fnyf(-1480542996), StringTable3.fnyf(-1480345804), StringTable3.fnyf(-1479708266)));
		writer.WriteEndElement();
	}

	/// <summary>
	/// Writes the failure element.
	/// </summary>
	protected void WriteFailureBlock()
	{
		writer.WriteStartElement(string.Format(StringTable3.fnyf(-1480542996), StringTable3.fnyf(-1480345804), StringTable3.fnyf(-1480543075)));
		writer.WriteEndElement();
	}

	/// <summary>
	/// Writes start element, an optional attribute 
	/// and stop element
	/// </summary>
	/// <param name="elementName">The name of an element.</param>
	/// <param name="attributeName">The name of an attribute of the element.</param>
	/// <param name="attributeValue">The value of the attribute.</param>
	protected void WriteOptionalElement(string elementName, string attributeName,string attributeValue)
	{
		writer.WriteStartElement(elementName);
		// The attribute is written only when both name and value are non-null. An empty string
		// still counts as present.
		if (attributeName != null && attributeValue != null) 
		{
			writer.WriteAttributeString(attributeName, attributeValue);
		}
		writer.WriteEndElement();
	}

	#region IReportWriter members

	
	/// <summary>
	/// Exports the document and returns the export status.
	/// </summary>
	public virtual bool IsFinished()
	{
		// An exception from ExecuteBody skips the success block and the footer, so the header
		// element stays open and the writer is neither closed nor flushed.
		EnsureDocument();

		WriteHeader(true); //header

		bool status = ExecuteBody();

		if (status) 
		{
			WriteSuccessBlock();
		}
		else
		{
			WriteFailureBlock();
		}

		WriteFooter(); //footer

		return status;
	}

	/// <summary>
	/// Imports the document and returns the import status.
	/// </summary>
	public virtual bool IsClosed()
	{
		EnsureDocument();

		WriteHeader(false); //header

		bool status = ExecuteAlternate();

		// As in the export path, the element written here follows the status returned by
		// ExecuteAlternate.
		if (status) 
		{
			WriteSuccessBlock();
		}
		else
		{
			WriteFailureBlock();
		}
		
		WriteFooter(); //footer
	
		return status;
	}

	#endregion
   
	/// <summary>
	/// Checks that the document has pages
	/// </summary>
	/// <returns><c>true</c> if the document contains pages; otherwise
	/// writes an element about it and returns <c>false</c></returns>
	protected bool HasPages()
	{
		if (document.Pages != null && document.Pages.Count > 0) 
		{
			return true;
		}

		// With both attribute arguments null, this writes a bare element that marks the missing
		// pages.
		WriteOptionalElement(StringTable3.fnyf(-1480543096), null, null);

		return false;
	}
}
