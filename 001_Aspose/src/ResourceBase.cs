/*
 * Base for a resource read from a package. It holds the document wrapper and the package source
 * given to the constructor, and derived classes supply OpenStream. Readers are built over the
 * package's streams, and IO failures are rethrown as other exception types. GetTransformOutput
 * computes its bytes from the package value and caches them.
 */
using System;
using System.IO;

using Aspose.Cells;

internal abstract class ResourceBase
{
	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="storage"></param>
	/// <param name="docfrag"></param>
	internal ResourceBase(FunctionWrapper storage, ISourcedValue docfrag)
	{
		this.Document = storage;
		this.Package = docfrag;
	}

	internal string GetPackagePath()
	{
		return this.Package.Source().GetExpression().GetFullName();
	}

	public BinaryValueHolder GetOptions()
	{
		return this.Options;
	}

	public FunctionWrapper GetDocument()
	{
		return Document;
	}


	public string GetDocumentName()
	{
		string v = Document.GetExpression().GetName();
		return v;
	}


	public BinaryObject GetDocumentProperties()
	{
		// Returns null when the document has no parent, otherwise whatever the parent's Open
		// returns.
		var parent = Document.GetParent();
		if(parent != null)
			return parent.Open();
		else
			return null;
	}





	/// <summary>
	/// Package.Open runs outside the try, so only an IOException from v.Open() or the stream
	/// constructor is wrapped in ProcessingException7, which keeps it as the inner exception.
	/// </summary>
	internal Asn1EncodingStream OpenEntry(ByteBuffer9 path)
	{
		IStreamOpener v = Package.Open(path);

		Asn1EncodingStream reader;
		try
		{
			reader = new Asn1EncodingStream(v.Open());
		}
		catch(IOException e)
		{
			throw new ProcessingException7("IO Exception in StorageAdapter.OpenRecordReader", e);
		}
		return reader;

	}

	/// <summary>
	/// The generic loader
	/// </summary>
	/// <returns></returns>
	public byte[] ReadAllBytes(CipherParameters value)
	{
		try
		{
			return ConversionHelpers.ReadAllBytes(OpenStream(value).GetStream());
		}
		catch(IOException e)
		{
			// The IOException is appended as text rather than kept as the inner exception.
			throw new Exception("StorageAdapter.GetByteData. IO Exception:"+e);
		}
	}


	public byte[] GetTransformOutput()
	{
		// The cache is filled only when the package value is an AlgorithmSpec. Otherwise
		// cachedBytes stays null and the lookup repeats on every call.
		if(cachedBytes == null)
		{
			AlgorithmSpec spec = this.Package.Value() as AlgorithmSpec;

			if(spec != null)
			{
				cachedBytes = CipherFactory3.ReadTransformOutput(spec);
			}
		}
		
		return ArrayCopier.Copy(cachedBytes);
	}

	/// <summary>
	/// Open a record reader for reading the specified path
	/// </summary>
	/// <param name="path"></param>
	/// <returns></returns>
	public abstract Asn1EncodingStream OpenStream(CipherParameters path);

	internal BinaryValueHolder Options = new BinaryValueHolder();
	
	private byte[] cachedBytes;

	internal FunctionWrapper Document;

	internal ISourcedValue Package;
}
