/*
 * Opens or creates a PDF document through PdfObjectFactory and saves it to a file, to another
 * stream or back to the stream it came from. Every constructor stores the one object fpze returns
 * as both reader and writer, so the two fields always refer to the same instance. Each save gets
 * an IDocumentSaver from fpzh over the writer and disposes it after the call. Dispose releases the
 * reader, which also covers the writer.
 */
using System;
using System.IO;
using DraneZo;
using DraneZo.Security;

internal sealed class PdfDocumentWrapper : IDocumentSession, IDisposable
{
	private readonly IDataStream reader;

	private readonly IPageContext writer;

	[System.Runtime.CompilerServices.SpecialName]
	public IDataStream GetReader()
	{
		return reader;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IPageContext GetWriter()
	{
		return writer;
	}

	public PdfDocumentWrapper(string fileName)
	{
		reader = PdfObjectFactory.fpze(fileName);
		// The cast throws InvalidCastException if the returned object does not implement
		// IPageContext.
		writer = (IPageContext)reader;
	}

	public PdfDocumentWrapper(string fileName, CertificateEncryptionOptions options)
	{
		reader = PdfObjectFactory.fpze(fileName, options);
		writer = (IPageContext)reader;
	}

	public PdfDocumentWrapper(string fileName, string password, ICustomSecurityHandler securityHandler)
	{
		reader = PdfObjectFactory.fpze(fileName, password, securityHandler);
		writer = (IPageContext)reader;
	}

	public PdfDocumentWrapper(Stream stream)
	{
		reader = PdfObjectFactory.fpze(stream);
		writer = (IPageContext)reader;
	}

	public PdfDocumentWrapper(Stream stream, CertificateEncryptionOptions options)
	{
		reader = PdfObjectFactory.fpze(stream, options);
		writer = (IPageContext)reader;
	}

	public PdfDocumentWrapper(Stream stream, bool isManaged)
	{
		reader = PdfObjectFactory.fpze(stream, isManaged);
		writer = (IPageContext)reader;
	}

	public PdfDocumentWrapper(Stream stream, bool isManaged, CertificateEncryptionOptions options)
	{
		reader = PdfObjectFactory.fpze(stream, isManaged, options);
		writer = (IPageContext)reader;
	}

	public PdfDocumentWrapper(Stream stream, string password, bool isManaged, ICustomSecurityHandler securityHandler)
	{
		reader = PdfObjectFactory.fpze(stream, password, isManaged, securityHandler);
		writer = (IPageContext)reader;
	}

	public PdfDocumentWrapper(Stream stream, string password, ICustomSecurityHandler securityHandler)
	{
		reader = PdfObjectFactory.fpze(stream, password, securityHandler);
		writer = (IPageContext)reader;
	}

	public PdfDocumentWrapper(PdfVersion version)
	{
		// The new document is backed by an empty in-memory stream.
		MemoryStream stream = new MemoryStream();
		reader = PdfObjectFactory.fpze(stream, version);
		writer = (IPageContext)reader;
	}

	public void Save(string fileName, SaveOptions options)
	{
		using IDocumentSaver saver = PdfObjectFactory.fpzh(fileName, writer);
		saver.Save(options);
	}

	public void Save(Stream stream, SaveOptions options)
	{
		using (IDocumentSaver saver = PdfObjectFactory.fpzh(stream, writer))
		{
			// Writing back to the stream the reader returns from __n73fb38874b2eebee44c10674 takes
			// the SaveToStream path, and any other stream gets Save.
			if (stream == GetReader().__n73fb38874b2eebee44c10674())
			{
				saver.SaveToStream(options);
			}
			else if (stream is PdfStreamWriter && stream.Equals(GetReader().__n73fb38874b2eebee44c10674()))
			{
				// For a PdfStreamWriter, Equals decides sameness instead of reference identity.
				saver.SaveToStream(options);
			}
			else
			{
				saver.Save(options);
			}
		}
		stream.Equals(this);
	}

	public void Save(SaveOptions options)
	{
		// Saves in place to the reader's own stream.
		Stream stream = GetReader().__n73fb38874b2eebee44c10674();
		using IDocumentSaver saver = PdfObjectFactory.fpzh(stream, writer);
		saver.SaveToStream(options);
	}

	public void Dispose()
	{
		// Disposing the reader also ends the writer, since both fields hold the same object.
		GetReader().Dispose();
	}
}
