/*
 * A visitor that writes parts of a drawing document into a package. Each Visit method writes one
 * object through a PropertyWriter into a memory buffer, disposes the writer, then adds a new
 * stream over the bytes as a part under a name and a second string. VisitBjsAlternate instead
 * copies the template compound document to the output stream with one stream set empty. The
 * package is created in the constructor and is the only object disposed here.
 */
using System.IO;

using Aspose.Diagram;

internal sealed class OleStreamWriter : ContentVisitor, System.IDisposable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Stream templateStream;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Stream outputStream;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private PackageWriter package;

	public OleStreamWriter(Stream template, Stream output)
	{
		templateStream = template;
		outputStream = output;
		CreatePackage();
	}

	public override void VisitBjs(DocumentContext document)
	{
		// The writer is disposed before the bytes are taken, whether or not Write throws. If Write
		// throws, no part is added.
		MemoryStream memoryStream = new MemoryStream();
		PropertyWriter writer = new PropertyWriter(memoryStream);
		try
		{
			new DocumentInitializer(document, writer).Write();
		}
		finally
		{
			((System.IDisposable)writer).Dispose();
		}
		// ToArray copies the buffer, so the part's stream does not depend on memoryStream.
		MemoryStream stream = new MemoryStream(memoryStream.ToArray());
		package.AddPart(StringTable.GetString2(-231414375), StringTable.GetString2(-231414304), stream);
	}

	public override void VisitBjsAlternate(DocumentContext document)
	{
		CopyTemplate();
	}

	public override void VisitDbh(DocumentInfo info)
	{
		MemoryStream memoryStream = new MemoryStream();
		PropertyWriter writer = new PropertyWriter(memoryStream);
		try
		{
			new DocumentInfoWriter(info, writer).Write();
		}
		finally
		{
			((System.IDisposable)writer).Dispose();
		}
		MemoryStream stream = new MemoryStream(memoryStream.ToArray());
		package.AddPart(StringTable.GetString2(-231414281), StringTable.GetString2(-231414304), stream);
	}

	public override void VisitBvd(ShapeNamedCollection collection)
	{
		MemoryStream memoryStream = new MemoryStream();
		PropertyWriter writer = new PropertyWriter(memoryStream);
		try
		{
			new NamedCollectionWriter(collection, writer).Write();
		}
		finally
		{
			((System.IDisposable)writer).Dispose();
		}
		MemoryStream stream = new MemoryStream(memoryStream.ToArray());
		package.AddPart(StringTable.GetString2(-231451824), StringTable.GetString2(-231397668), stream);
	}

	public override void VisitAmr(SheetHolder holder)
	{
		MemoryStream memoryStream = new MemoryStream();
		PropertyWriter writer = new PropertyWriter(memoryStream);
		try
		{
			new MarkupWriter(holder, writer).Write();
		}
		finally
		{
			((System.IDisposable)writer).Dispose();
		}
		MemoryStream stream = new MemoryStream(memoryStream.ToArray());
		package.AddPart(StringTable.GetString2(-231452752), string.Empty, stream);
	}

	public override void VisitBkf(ShapeLinkSink sink)
	{
		MemoryStream memoryStream = new MemoryStream();
		PropertyWriter writer = new PropertyWriter(memoryStream);
		try
		{
			new ShapeLinkWriter(sink, writer).Write();
		}
		finally
		{
			((System.IDisposable)writer).Dispose();
		}
		MemoryStream stream = new MemoryStream(memoryStream.ToArray());
		package.AddPart(StringTable.GetString2(-231414971), string.Format(StringTable.GetString2(-231397653), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467)), stream);
	}

	public override void VisitDn(ShapeContext shapeContext, int pageIndex)
	{
		MemoryStream memoryStream = new MemoryStream();
		PropertyWriter writer = new PropertyWriter(memoryStream);
		try
		{
			new DocumentWriter(shapeContext, writer).Write();
		}
		finally
		{
			((System.IDisposable)writer).Dispose();
		}
		// Part names are numbered from 1, so pageIndex 0 is formatted as 1.
		MemoryStream stream = new MemoryStream(memoryStream.ToArray());
		package.AddPart(string.Format(StringTable.GetString2(-231414764), pageIndex + 1), string.Format(StringTable.GetString2(-231397863), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414784)), stream);
	}

	/// <summary>
	/// Also reached through Close. Only the package is disposed; templateStream and outputStream
	/// are left to the caller.
	/// </summary>
	public void Dispose()
	{
		package.Dispose();
	}

	public void Close()
	{
		Dispose();
	}

	private void CreatePackage()
	{
		package = new PackageWriter();
	}

	private void CopyTemplate()
	{
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			CompoundDocument document = new CompoundDocument(templateStream);
			// Sets one named stream in the template's root storage to an empty MemoryStream, then
			// writes the whole compound document to outputStream.
			document.GetRootStorage().SetStream(StringTable.GetString2(-231443386), memoryStream);
			document.WriteTo(outputStream);
		}
		finally
		{
			((System.IDisposable)memoryStream).Dispose();
		}
	}
}
