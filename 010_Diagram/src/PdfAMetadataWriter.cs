/*
 * Builds a metadata packet of nested text tags from document properties read through
 * DocumentSettings2, encodes it as UTF-8 and passes the bytes to the inherited mbv before the base
 * WriteMetadata runs. Every section is a BuildTag call whose value is the concatenation of further
 * BuildTag calls, and free-text properties pass through Escape first.
 */
using System;
using System.Text;

internal sealed class PdfAMetadataWriter : MaskEncoder
{
	public PdfAMetadataWriter(BlockContext context) : base(context)
	{
	}

	/// <summary>
	/// Joins ten pieces: a fixed opener, the name, the attributes after a fixed separator (left out
	/// when attributes is empty), a fixed closer, the value, and a fixed closing sequence that
	/// repeats the name. A value that HasContent rejects yields an empty string, so an empty nested
	/// tag can also make its wrappers vanish.
	/// </summary>
	internal static string BuildTag(string name, string attributes, string value)
	{
		if (!DataConversionHelper.HasContent(value))
		{
			return String.Empty;
		}
		string[] parts = new string[10];
		parts[0] = StringTable.GetString2(-231431348);
		parts[1] = name;
		parts[2] = attributes == String.Empty ? String.Empty : StringTable.GetString2(-231421870) + attributes;
		parts[3] = StringTable.GetString2(-231431333);
		// If the value starts with the opener text or ends with the closer text, an extra fixed
		// string is placed between that edge and the markup.
		parts[4] = value.StartsWith(StringTable.GetString2(-231431348)) ? StringTable.GetString2(-231431227) : String.Empty;
		parts[5] = value;
		parts[6] = value.EndsWith(StringTable.GetString2(-231431333)) ? StringTable.GetString2(-231431227) : String.Empty;
		parts[7] = StringTable.GetString2(-231431341);
		parts[8] = name;
		parts[9] = StringTable.GetString2(-231356680);
		return String.Concat(parts);
	}

	internal static string BuildTag(string name, string value)
	{
		return BuildTag(name, String.Empty, value);
	}

	internal static string BuildTag(string name, DateTime value)
	{
		// DateTime.MinValue means an unset date and yields no tag.
		if (value != DateTime.MinValue)
		{
			return BuildTag(name, String.Empty, value.ToString(StringTable.GetString2(-231431442)) + StringTable.GetString2(-231356687));
		}
		return String.Empty;
	}

	private static string Escape(string value)
	{
		if (!DataConversionHelper.HasContent(value))
		{
			return value;
		}
		// The replacements run left to right, so text produced by the first is scanned again by
		// the second and third.
		return value.Replace(StringTable.GetString2(-231418275), StringTable.GetString2(-231438978)).Replace(StringTable.GetString2(-231431348), StringTable.GetString2(-231431409)).Replace(StringTable.GetString2(-231431333), StringTable.GetString2(-231431422));
	}

	public override void WriteMetadata(StringTableWriter writer)
	{
		// The bytes EF BB BF decode in UTF-8 to the byte order mark U+FEFF, which is inserted
		// through the header format string.
		string header = String.Format(StringTable.GetString2(-231356727), Encoding.UTF8.GetString(new byte[] { 0xEF, 0xBB, 0xBF }));
		RecordInfo info = DocumentSettings2.sxq();
		string basicSection = BuildTag(StringTable.GetString2(-231356786), StringTable.GetString2(-231356780), BuildTag(StringTable.GetString2(-231357096), info.GetModified()) + BuildTag(StringTable.GetString2(-231357147), info.GetPrinted()) + BuildTag(StringTable.GetString2(-231357134), Escape(info.GetCompany())));
		string dublinCoreSection = BuildTag(StringTable.GetString2(-231356786), StringTable.GetString2(-231357160), BuildTag(StringTable.GetString2(-231356961), StringTable.GetString2(-231357009)) + BuildTag(StringTable.GetString2(-231351709), BuildTag(StringTable.GetString2(-231357003), BuildTag(StringTable.GetString2(-231357045), StringTable.GetString2(-231357032), Escape(info.GetAuthor())))) + BuildTag(StringTable.GetString2(-231351741), BuildTag(StringTable.GetString2(-231357341), BuildTag(StringTable.GetString2(-231357045), Escape(info.GetKeywords())))) + BuildTag(StringTable.GetString2(-231351746), BuildTag(StringTable.GetString2(-231357003), BuildTag(StringTable.GetString2(-231357045), StringTable.GetString2(-231357032), Escape(info.GetSubject())))));
		string pdfSection = BuildTag(StringTable.GetString2(-231356786), StringTable.GetString2(-231357327), BuildTag(StringTable.GetString2(-231357387), Escape(info.GetManager())) + BuildTag(StringTable.GetString2(-231357440), Escape(info.GetTitle())));
		// This section is present only when DocumentSettings2.sxu() is true.
		string conformanceSection = DocumentSettings2.sxu() ? BuildTag(StringTable.GetString2(-231356786), StringTable.GetString2(-231357421), BuildTag(StringTable.GetString2(-231357267), StringTable.GetString2(-231419467)) + BuildTag(StringTable.GetString2(-231357249), Escape(DocumentSettings2.sxj().rrz()))) : String.Empty;
		string description = BuildTag(StringTable.GetString2(-231357312), StringTable.GetString2(-231357290), basicSection + dublinCoreSection + pdfSection + conformanceSection);
		string packet = header + BuildTag(StringTable.GetString2(-231357612), StringTable.GetString2(-231357660), description) + StringTable.GetString2(-231357676);
		byte[] bytes = Encoding.UTF8.GetBytes(packet);
		mbv(bytes, 0, bytes.Length);
		base.WriteMetadata(writer);
	}

	internal override void WriteDocumentInfo(StringTableWriter writer)
	{
		writer.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231353210));
		writer.mov(StringTable.GetString2(-231352604), StringTable.GetString2(-231357454));
	}
}
