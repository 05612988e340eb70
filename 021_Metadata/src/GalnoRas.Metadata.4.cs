/*
 * Wraps one source object that may be an hg reader, an ard reader or a ZipArchiveStream, and
 * answers each metadata query from whichever of these it turned out to be. FileVersionInfo holds a
 * label, two ushort dimensions and three byte version parts, with setters that store values
 * unchecked. PropertyDescriptorProvider lists the updatable Long properties, first by numeric tag
 * and then by name. Two small tables map int codes to names. ValidatedPayload checks its tag's
 * value and extra data as soon as it is built.
 */
using System.Text;
using System.Linq.Expressions;
using System.Collections;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Versioning;
using System.Security;
using System.IO;
using System;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Raw;

internal sealed class MetadataReaderSet
{
	private hg primary;

	private ard secondary;

	private ZipArchiveStream archive;

	/// <summary>
	/// Each field is set by an as cast, so a field stays null when the argument is not of that
	/// type. The getters test primary first, so it wins if more than one cast succeeds.
	/// </summary>
	public MetadataReaderSet(object a)
	{
		primary = a as hg;
		secondary = a as ard;
		archive = a as ZipArchiveStream;
	}

	public hg PrimaryReader()
	{
		return primary;
	}

	public ard SecondaryReader()
	{
		return secondary;
	}

	public string GetText()
	{
		if (primary != null)
		{
			return primary.kmm();
		}
		// An archive source has no text, so this throws instead of falling through to the
		// secondary reader.
		if (archive != null)
		{
			throw new NotSupportedException();
		}
		return secondary.lel();
	}

	public string GetName()
	{
		if (primary != null)
		{
			return primary.cgk;
		}
		if (archive != null)
		{
			return archive.EntryName;
		}
		return secondary.ghx;
	}

	public ik GetKind()
	{
		if (primary != null)
		{
			return primary.chn;
		}
		if (archive != null)
		{
			throw new NotSupportedException();
		}
		return secondary.gib;
	}

	public int GetCount()
	{
		if (primary != null)
		{
			return primary.klp();
		}
		if (archive != null)
		{
			throw new NotSupportedException();
		}
		// When there is neither a primary reader nor an archive, the count is zero and the
		// secondary reader is not asked.
		return 0;
	}

	public PipelinedWriteStream GetRecord()
	{
		if (primary != null)
		{
			return primary.chk;
		}
		if (archive != null)
		{
			// An archive carries no record, so null is returned here. SetRecord matches this by
			// storing nothing when only the archive is set.
			return null;
		}
		return secondary.gis;
	}

	public void SetRecord(PipelinedWriteStream a)
	{
		if (primary != null)
		{
			primary.chk = a;
			return;
		}
		if (secondary != null)
		{
			secondary.gis = a;
		}
	}

	public long GetLength()
	{
		if (primary != null)
		{
			return primary.kme();
		}
		return secondary.gjz();
	}

	public int GetSize()
	{
		if (primary != null)
		{
			return primary.knd();
		}
		return secondary.gka();
	}

	public int GetFlags()
	{
		if (primary != null)
		{
			return primary.kml();
		}
		if (archive != null)
		{
			// For an archive source, the stream's buffer size is returned in place of reader
			// flags.
			return archive.GetBufferSize();
		}
		return secondary.giz();
	}

	public ChunkSink GetValue()
	{
		if (primary != null)
		{
			return primary.klq();
		}
		return secondary.gjb();
	}

	public ik GetIdentity()
	{
		if (primary != null)
		{
			return primary.klu();
		}
		return secondary.gjl();
	}

	public Encoding GetEncoding()
	{
		if (primary != null)
		{
			return primary.kmo();
		}
		if (secondary != null)
		{
			return secondary.gju();
		}
		return null;
	}

	public Encoding GetDefaultEncoding()
	{
		if (primary != null)
		{
			// The default encoding comes from the reader type's static member. The instance check
			// only chooses which type to ask.
			return hg.kly();
		}
		if (secondary != null)
		{
			return ard.giv();
		}
		return null;
	}

	public ash GetSettings()
	{
		if (primary != null)
		{
			return primary.klx();
		}
		if (secondary != null)
		{
			return secondary.gjw();
		}
		// This yields default(ash) when neither reader is set, for example when the source is an
		// archive.
		return default(ash);
	}

	public Stream GetStream()
	{
		if (primary != null)
		{
			return primary.kmk();
		}
		// Without a primary reader, the archive's base stream is returned. The secondary reader is
		// not consulted.
		return archive.GetBaseStream();
	}
}

internal sealed class FileVersionInfo
{
	private string label;

	private ushort width;

	private ushort height;

	private byte major;

	private byte minor;

	private byte revision;

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string a)
	{
		label = a;
	}

	internal ushort GetWidth()
	{
		return width;
	}

	internal void SetWidth(ushort a)
	{
		width = a;
	}

	internal ushort GetHeight()
	{
		return height;
	}

	internal void SetHeight(ushort a)
	{
		height = a;
	}

	internal byte GetMajor()
	{
		return major;
	}

	internal void SetMajor(byte a)
	{
		major = a;
	}

	internal byte GetMinor()
	{
		return minor;
	}

	internal void SetMinor(byte a)
	{
		minor = a;
	}

	internal byte GetRevision()
	{
		return revision;
	}

	internal void SetRevision(byte a)
	{
		revision = a;
	}
}

internal sealed class PropertyDescriptorProvider : RawTagCollection
{
	/// <summary>
	/// Six raw tags are yielded first: ids 1 to 5 and then 10. Six named descriptors follow, using
	/// the same interpreter types in the same order, so each interpreter can be reached by number
	/// and by name. New interpreter instances are created on every enumeration.
	/// </summary>
	public override IEnumerator<PropertyDescriptor> GetEnumerator()
	{
		yield return CreateInterpretedTag(1u, RawTagType.Long, PropertyAccessLevels.Update, new cm());
		yield return CreateInterpretedTag(2u, RawTagType.Long, PropertyAccessLevels.Update, new ta());
		yield return CreateInterpretedTag(3u, RawTagType.Long, PropertyAccessLevels.Update, new ModeLabels3());
		yield return CreateInterpretedTag(4u, RawTagType.Long, PropertyAccessLevels.Update, new PartialCodeMessages());
		yield return CreateInterpretedTag(5u, RawTagType.Long, PropertyAccessLevels.Update, new ModeLabels());
		yield return CreateInterpretedTag(10u, RawTagType.Long, PropertyAccessLevels.Update, new alz());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510300814), MetadataPropertyType.Long, PropertyAccessLevels.Update, new cm());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510303196), MetadataPropertyType.Long, PropertyAccessLevels.Update, new ta());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510303160), MetadataPropertyType.Long, PropertyAccessLevels.Update, new ModeLabels3());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510303091), MetadataPropertyType.Long, PropertyAccessLevels.Update, new PartialCodeMessages());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510303124), MetadataPropertyType.Long, PropertyAccessLevels.Update, new ModeLabels());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510300847), MetadataPropertyType.Long, PropertyAccessLevels.Update, new alz());
	}
}

internal sealed class IndexedNameTable : EnumValueInterpreter<int>
{
	/// <summary>
	/// Keys 0 to 2 get their names from StringTable once, when the type is initialized.
	/// </summary>
	private static readonly Dictionary<int, string> names = new Dictionary<int, string>
	{
		{
			0,
			StringTable.GetTagName(-510327655)
		},
		{
			1,
			StringTable.GetTagName(-510327682)
		},
		{
			2,
			StringTable.GetTagName(-510327715)
		}
	};
}

internal sealed class PairedNameTable : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> names = new Dictionary<int, string>
	{
		{
			0,
			StringTable.GetTagName(-510330593)
		},
		{
			1,
			StringTable.GetTagName(-510330688)
		}
	};
}

internal sealed class ValidatedPayload : TaggedValue<ajp, object>
{
	public ValidatedPayload(ajp a, AlignedBlock b)
		: base(a, b)
	{
		// Both constructors run the same check after the base has stored the tag, value and extra
		// data. A payload that fails the check therefore never leaves construction.
		Validate();
	}

	public ValidatedPayload(ajp a, object b, byte[] l)
		: base(a, b, l)
	{
		Validate();
	}

	private void Validate()
	{
		// The value must be non-null for every tag. This check runs before the tag-specific rule.
		ArgumentGuard.ThrowIfNull(GetValue(), StringTable.GetTagName(-510299593));
		// Tags 1 and 2 also need their extra data to be a byte array. Any other tag accepts
		// whatever extra value it was given.
		if (GetTag() == (ajp)1 || GetTag() == (ajp)2)
		{
			if (!(GetExtra() is byte[]))
			{
				throw new GalnoRasMetadataException(StringTable.GetTagName(-510299229));
			}
		}
	}
}
