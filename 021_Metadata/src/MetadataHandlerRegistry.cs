using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Audio;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Formats.Video;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Iptc;
using GalnoRas.Metadata.Standards.Xmp;

/// <summary>
/// Represents collection of metadata handlers.
/// </summary>
internal sealed class MetadataHandlerRegistry
{
	/// <summary>
	/// Each handler is stored under both its package type and its metadata type. The two maps are
	/// checked before either is written, so they always hold the same handlers. syncRoot guards
	/// both.
	/// </summary>
	private readonly Dictionary<System.Type, IRegisteredHandler> handlersByType;
	private readonly Dictionary<MetadataType, IRegisteredHandler> handlersByMetadataType;

	private readonly object syncRoot = new object();

	/// <summary>
	/// Initializes new instance of the <see cref="MetadataHandlerRegistry"/> class.
	/// </summary>
	public MetadataHandlerRegistry()
	{
		handlersByType = new Dictionary<System.Type, IRegisteredHandler>();
		handlersByMetadataType = new Dictionary<MetadataType, IRegisteredHandler>();
	}

	/// <summary>
	/// Registers handler for Video for Windows (AVI) documents.
	/// </summary>
	/// <param name="converter">Source to register.</param>
	public void RegisterAviHeaderHandler(AviHeaderSource converter)
	{
		AddHandler<AviHeader>(new AviHeaderConverter(converter));
	}

	/// <summary>
	/// Registers handler for the XMP packet(s).
	/// </summary>
	/// <param name="converter">Source to register.</param>
	public void RegisterXmpPacketHandler(IPackageHandler converter)
	{
		AddHandler<XmpPacketWrapper>(new PackageWriterBase(converter));
	}

	/// <summary>
	/// Registers handler for EXIF package(s).
	/// </summary>
	/// <param name="converter">Source to register.</param>
	public void RegisterExifHandler(ExifSource converter)
	{
		AddHandler<ExifPackage>(new ExifPackageLoader(converter));
	}

	/// <summary>
	/// Registers handler for IPTC dataset(s).
	/// </summary>
	/// <param name="converter">Source to register.</param>
	public void RegisterIptcHandler(IImageMetadata converter)
	{
		AddHandler<IptcRecordSet>(new IptcRecordSetHandler(converter));
	}

	/// <summary>
	/// Registers handler for image resource package(s).
	/// </summary>
	/// <param name="converter">Source to register.</param>
	public void RegisterImageResourceHandler(IImageResources converter)
	{
		AddHandler<ImageResourcePackage>(new ImageResourceBlockHandler(converter));
	}

	/// <summary>
	/// Registers handler for ID3 v1/v2 tags.
	/// </summary>
	/// <param name="converter">Source to register.</param>
	public void RegisterId3TagHandler(IId3TagHandler converter)
	{
		// Only ID3v1 and ID3v2 are accepted. Any other Type throws, and nothing is registered.
		if (converter.Type == MetadataType.ID3V1)
		{
			AddHandler<ID3V1Tag>(new ID3V1TagHandler(converter));
			return;
		}

		if (converter.Type == MetadataType.ID3V2)
		{
			AddHandler<ID3V2Tag>(new ID3V2TagConverter(converter));
			return;
		}

		throw new InvalidOperationException("ID3 Tag version is not supported.");
	}

	/// <summary>
	/// Registers handler for Lyrics tags.
	/// </summary>
	/// <param name="converter">Source to register.</param>
	public void RegisterLyricsTagHandler(IAudioPackageHandler converter)
	{
		AddHandler<LyricsTag>(new LyricsTagHandler(converter.Type, converter));
	}

	/// <summary>
	/// Registers handler for APE tag.
	/// </summary>
	/// <param name="converter">Source to register.</param>
	public void RegisterApeTagHandler(ApePackageSource converter)
	{
		AddHandler<ApePackage>(new ApeMetadataHandler(converter.Type, converter));
	}

	/// <summary>
	/// Registers handler for movie MOV document.
	/// </summary>
	/// <param name="converter">Source to register.</param>
	public void RegisterMovHandler(IFileHandler converter)
	{
		AddHandler<MovPackage>(new MovPackageConverter(converter));
	}

	/// <summary>
	/// Saves the data of all registered handlers that require it to the data stream.
	/// </summary>
	/// <param name="stream">The data stream.</param>
	public void SaveDirtyHandlers(System.IO.Stream stream)
	{
		lock (syncRoot)
		{
			foreach (var converter in handlersByMetadataType.Values)
			{
				if (converter.SupportsMultiPage())
				{
					converter.SaveTo(stream);
				}
			}
		}
	}

	/// <summary>
	/// Gets handler instance (if available) for specified package type.
	/// </summary>
	/// <typeparam name="T">The package type.</typeparam>
	/// <returns>Handler for specified type or <c>NULL</c>.</returns>
	public IMetadataHandler<T> GetHandler<T>()
	{
		System.Type key = typeof(T);
		lock (syncRoot)
		{
			// Returns null when nothing is registered for T. The cast cannot fail, because
			// AddHandler<T> stores only an IMetadataHandler<T> under typeof(T).
			if (!handlersByType.ContainsKey(key))
			{
				return null;
			}

			return (IMetadataHandler<T>)handlersByType[key];
		}
	}

	/// <summary>
	/// Registers specified handler.
	/// </summary>
	/// <typeparam name="T">Package type parameter.</typeparam>
	/// <param name="converter">Handler to register.</param>
	/// <exception cref="GalnoRasMetadataException">Throws, when handler with same metadata type or package type is already registered.</exception>
	public void AddHandler<T>(IMetadataHandler<T> converter)
	{
		System.Type key = typeof(T);
		lock (syncRoot)
		{
			// The handler must also implement IRegisteredHandler or this cast throws before any
			// map changes.
			IRegisteredHandler handler = (IRegisteredHandler)converter;
			// A second handler is rejected if either its metadata type or its package type is
			// already taken.
			if (handlersByMetadataType.ContainsKey(handler.Type) || handlersByType.ContainsKey(key))
			{
				throw new GalnoRasMetadataException("Only one value converter of the type " + handler.Type + " is supported");
			}
			handlersByType.Add(key, handler);
			handlersByMetadataType.Add(handler.Type, handler);
		}
	}
}
