using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;

internal abstract class PluginLoaderBase:
PluginBase
{
	protected ResourceRepository Repository;
	protected Dictionary<string,Type> _serializers;
	internal ContentFilter ActiveHandler;
	protected static List<string> MissingTypes;
	public abstract bool TryProcess(int pageNumber, Stream imageStream);
	internal abstract void InitSerializers();
	public PluginLoaderBase()
	{
		Init();
	}
	public PluginLoaderBase(ResourceRepository repository)
	{
		Repository = repository;
		Init();
	}
	protected static object SyncLock = new object();
	/// <summary>
	/// Runs from the base constructor, so InitSerializers cannot rely on fields a subclass
	/// constructor sets. MissingTypes is shared by all loaders and is emptied whenever one is
	/// built.
	/// </summary>
	private void Init()
	{
		_serializers = new Dictionary<string,Type>();
		MissingTypes = new List<string>();
		InitSerializers();
	}
	public static void PrintMissingTypes()
	{
		lock (SyncLock)
		{
		System.Console.Out.WriteLine("Unknown PDFFormats:");
		foreach (string s in MissingTypes)
		{
		System.Console.Out.WriteLine(s);
		}
		}
	}
	internal virtual ContentFilter CreateHandler(string trueApi)
	{
		lock (this)
		{
		// Unknown names are recorded and give null, which callers must handle.
		if (!_serializers.ContainsKey(trueApi)) 
		{
		MissingTypes.Add(trueApi);
		return null;
		}
		// The registered type needs a public parameterless constructor and must be a
		// ContentFilter.
		return (ContentFilter)System.Activator.CreateInstance(_serializers[trueApi]);
		}
	}
	/// <summary>
	/// A positive result is the byte count the handler reads from the stream. Format and argument
	/// errors are swallowed, and the result reached so far is returned.
	/// </summary>
	internal virtual int LoadContent(ContentFilter image, string fileName, Stream imageStream)
	{
		int result = 0;
		try
		{
		result = image.LoadContent(fileName);
		if (result > 0) 
		{
		ActiveHandler = image;
		ProcessBytes(imageStream, result);
		}
		Repository.GetCache().Store(image);
		}
		catch (System.Threading.ThreadInterruptedException e)
		{
		throw new System.SystemException("perhaps I must add something to disable an exception!",
		e);
		}
		catch (System.FormatException) 
		{
		}
		catch (System.ArgumentException) 
		{
		}
		return result;
	}
	/// <summary>
	/// Stops early at end of stream and leaves the rest zero, so the handler always gets length
	/// bytes. ActiveHandler must be set before the call.
	/// </summary>
	internal virtual void ProcessBytes(Stream stream, int length)
	{
		byte[] buffer = new byte[length];
		int total = 0;
		while (total < length)
		{
		int read = stream.Read(buffer, total, length - total);
		if (read <= 0)
		{
		break;
		}
		total += read;
		}
		byte[] data = new byte[buffer.Length];
		System.Array.Copy(buffer, data, buffer.Length);
		ActiveHandler.SetData(data);
		ActiveHandler = null;
	}
	internal virtual void HandleIOException(System.Exception e)
	{
		throw new System.SystemException(
		"perhaps I must add something to disable an exception!", 
		e);
	}
}
