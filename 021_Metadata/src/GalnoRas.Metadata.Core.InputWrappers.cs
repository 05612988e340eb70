/*
 * Lazily reads an Exif package from an ExifSource, records when it is replaced or cleared, and
 * writes it back when saved. The source is read at most once, on the first Package call. After
 * that, or after a set or clear, the cached field is what counts. Save works only when the changed
 * flag is set or the package reports updates; it then removes the block or writes the package to
 * the output stream.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Standards.Exif;

internal sealed partial class ExifPackageLoader : IMetadataHandler<ExifPackage>
{
	private ExifPackage package;

	private readonly ExifSource source;

	/// <summary>
	/// Once true, the cached package is used even when null, so a set or cleared value is never
	/// replaced by a later read from the source.
	/// </summary>
	private bool loaded;

	private bool changed;

	public ExifPackageLoader(ExifSource reader)
	{
		source = reader;
	}

	public override MetadataType GetMetadataType()
	{
		return MetadataType.Exif;
	}

	public override MetadataPackage BasePackage()
	{
		return Package();
	}

	/// <summary>
	/// Before loading, asks the source whether a package exists without parsing it.
	/// </summary>
	public override bool HasPackage()
	{
		if (loaded)
		{
			return package != null;
		}
		return source.HasExifPackage();
	}

	public override ExifPackage Package()
	{
		return GetPackage(false);
	}

	public override bool SetPackage(ExifPackage value)
	{
		ApplyPackage(value);
		return true;
	}

	public override bool ClearPackage()
	{
		ApplyPackage(null);
		return true;
	}

	public override bool HasChanges()
	{
		if (changed)
		{
			return true;
		}
		if (package != null)
		{
			return ((MetadataPackage)package).IsUpdated();
		}
		return false;
	}

	public override void Save(Stream stream)
	{
		if (!HasChanges())
		{
			return;
		}
		try
		{
			((BinaryStreamBase)source).ActiveStream(stream);
			// A package counting as empty is handled like null, so the block is removed rather
			// than written.
			if (package == null || IsEmpty(package))
			{
				source.RemovePackage();
			}
			else
			{
				source.WritePackage(package);
			}
			((BinaryStreamBase)source).ActiveStream();
			// The flags are reset only if the source still uses the output stream; otherwise the
			// changes stay pending for the next Save.
			if (((BinaryStreamBase)source).ActiveStream() == stream)
			{
				changed = false;
				if (package != null)
				{
					package.ResetStore();
				}
			}
		}
		catch (MetadataValidationException)
		{
			throw;
		}
		catch
		{
			// Any failure other than a validation error is wrapped in the library's own exception.
			throw new GalnoRasMetadataException(StringTable.GetTagName(-510298630));
		}
	}

	private ExifPackage GetPackage(bool createIfNull)
	{
		if (!loaded)
		{
			package = source.ReadPackage();
			loaded = true;
			if (package != null)
			{
				package = PreparePackage(package);
				package.ResetStore();
			}
		}
		if (package == null & createIfNull)
		{
			package = new ExifPackage();
			package.ResetStore();
		}
		return package;
	}

	private void ApplyPackage(ExifPackage value)
	{
		loaded = true;
		changed = true;
		package = value;
		if (package != null)
		{
			package.ResetStore();
			package.InitializeStore();
		}
	}

	/// <summary>
	/// Empty means no Exif IFD or GPS entries, no thumbnail, and every main tag having a descriptor
	/// with access level 0; a single other tag makes it non-empty.
	/// </summary>
	private bool IsEmpty(ExifPackage ifds)
	{
		if (ifds.ExifIfdPackage.Count == 0 && ifds.GpsPackage.Count == 0 && ifds.Thumbnail == null)
		{
			foreach (TiffTag item in ifds.ToList())
			{
				if (item.Descriptor == null || item.Descriptor.AccessLevel != 0)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}
}
