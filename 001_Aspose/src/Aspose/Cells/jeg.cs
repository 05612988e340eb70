/*
 * Holds unrelated internal helpers that share no state with one another. Some are binary
 * encodings: a one-byte flag string, two fixed-layout tagged records and fixed-length blobs. There
 * is also an XML writer for a list of named entries with optional nested key data, and a
 * counter-based stream that expands a seed into output bytes by repeated digesting. Other helpers
 * turn space-separated font text into bold, italic, size and name settings, map rich value XML
 * elements onto workbook objects, and keep a running sum of formula values. The rest are small
 * containers: a keyed list, a cell filter, a map compared by owner key, a settings bag, a font and
 * colour wrapper and a key holder.
 */
namespace Aspose.Cells
{
	/// <summary>
	/// Encoded block whose payload must hold at least one byte; the flag tests read bit masks of
	/// the first payload byte only, so any further bytes are carried but never inspected here.
	/// </summary>
	internal sealed class FlagByteString : Aspose.Cells.EncodedBlock
	{
		/// <summary>
		/// Every constructor funnels through here, so CheckContents rejects an empty array before
		/// the base class sees it; the record type passed is fixed.
		/// </summary>
		public FlagByteString(bool isExplicit, bool isConstructed, byte[] contents) : base((Aspose.Cells.RecordType)30, isExplicit, isConstructed, CheckContents(contents))
		{
		}

		public FlagByteString(bool isExplicit, byte flags) : this(isExplicit, false, ToArray(flags))
		{
		}

		/// <summary>
		/// The cast keeps only the low eight bits in an unchecked context, so 256 becomes 0 and no
		/// flag is set.
		/// </summary>
		public FlagByteString(bool isExplicit, int flags) : this(isExplicit, false, ToArray((byte)flags))
		{
		}

		/// <summary>
		/// Single-bit masks for HasFlag; several can be combined into one mask, and the test is
		/// then true when any of those bits is set.
		/// </summary>
		public static readonly byte FlagOne = 1;

		public static readonly byte FlagTwo = 2;

		public static readonly byte FlagFour = 4;

		public static readonly byte FlagEight = 8;

		private static byte[] ToArray(byte value)
		{
			return new byte[]{value};
		}

		private static byte[] CheckContents(byte[] contents)
		{
			// A null array fails on the Length read before this check is reached.
			if (contents.Length < 1)
			{
				throw new System.ArgumentException(Aspose.Cells.StringTable.xjd(-301786179), Aspose.Cells.StringTable.xjd(-301786222));
			}
			return contents;
		}

		public byte LeadingByte()
		{
			return GetPayload()[0];
		}

		public bool HasFlagOne()
		{
			return HasFlag(FlagOne);
		}

		public bool HasFlagEight()
		{
			return HasFlag(FlagEight);
		}

		/// <summary>
		/// True when any bit of flag is set in the first payload byte; e.g. a first byte of 0x05
		/// gives true for flag 4 and false for flag 8, and flag 0 is always false.
		/// </summary>
		public bool HasFlag(byte flag)
		{
			return (GetPayload()[0] & flag) != 0;
		}
	}

	/// <summary>
	/// Part writer holding a namespace URI, an optional description and a list of entries that
	/// WriteXml serialises as one root element with one child element per entry.
	/// </summary>
	internal sealed class SignatureListPart : Aspose.Cells.PartWriterBase
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string namespaceUri;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string description;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Collections.ArrayList signatures;

		internal SignatureListPart(string uri, string text)
		{
			// Sets the inherited tvg field to a fixed string before the own fields are filled.
			tvg = Aspose.Cells.StringTable.xjd(-301405299);
			namespaceUri = uri;
			description = text;
			signatures = new System.Collections.ArrayList();
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private static readonly string Prefix = Aspose.Cells.StringTable.xjd(-301424889);

		internal System.Collections.ArrayList GetSignatureList()
		{
			return signatures;
		}

		/// <summary>
		/// Replaces the list reference itself, so the caller's list is shared with this part from
		/// then on; a null list makes WriteXml fail on Count.
		/// </summary>
		internal void SetSignatureList(System.Collections.ArrayList list)
		{
			signatures = list;
		}

		/// <summary>
		/// Writes the declaration, then the root element with a prefixed namespace declaration and
		/// the optional description, then one element per entry. Each WriteFullEndElement closes
		/// whatever element is innermost, so the start and end calls below must stay balanced and
		/// in this order.
		/// </summary>
		internal override void WriteXml(Aspose.Cells.XmlStreamWriter writer)
		{
			writer.WriteDeclaration();
			writer.WriteSimpleElement(Aspose.Cells.StringTable.xjd(-301305462));
			writer.WriteQualifiedAttribute(Aspose.Cells.StringTable.xjd(-301380479), Prefix, (string)null, namespaceUri);
			if (description != null)
			{
				writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301424990), (string)null, description);
			}
			for (int index = 0; index < signatures.Count; index++)
			{
				Aspose.Cells.NamedRange range = (Aspose.Cells.NamedRange)signatures[index];
				writer.WriteStartQualifiedElement(Prefix, Aspose.Cells.StringTable.xjd(-301400603), (string)null);
				writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301424727), (string)null, range.Name());
				if (range.Comment() != null)
				{
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301424990), (string)null, range.Comment());
				}
				writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301424711), (string)null, range.Formula());
				// An index below zero omits the attribute; 0 and above are written as text through
				// adba.
				if (range.Index() >= 0)
				{
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301266055), (string)null, Aspose.Cells.EnumStringConverter.adba(range.Index()));
				}
				// Only entries with a Scope get the nested block: one element with two factory
				// attributes, then three child elements holding the rest, with byte arrays written
				// as Base64.
				if (range.Scope() != null)
				{
					Aspose.Cells.CryptoFactory factory = range.Scope().amko();
					writer.WriteStartQualifiedElement(Prefix, Aspose.Cells.StringTable.xjd(-301400635), (string)null);
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301305009), (string)null, factory.avnh());
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301305677), (string)null, System.Convert.ToBase64String(factory.avni()));
					writer.WriteStartQualifiedElement(Prefix, Aspose.Cells.StringTable.xjd(-301305684), (string)null);
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301305700), (string)null, factory.avnj());
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301305721), (string)null, System.Convert.ToBase64String(factory.avnk()));
					writer.WriteFullEndElement();
					writer.WriteStartQualifiedElement(Prefix, Aspose.Cells.StringTable.xjd(-301305629), (string)null);
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301305642), (string)null, factory.avnl());
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301305796), (string)null, Aspose.Cells.EnumStringConverter.adba(factory.avnm()));
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301305811), (string)null, Aspose.Cells.EnumStringConverter.adba(factory.avnn()));
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301305833), (string)null, System.Convert.ToBase64String(factory.avno()));
					writer.WriteFullEndElement();
					writer.WriteStartQualifiedElement(Prefix, Aspose.Cells.StringTable.xjd(-301305779), (string)null);
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301305430), (string)null, factory.avnp());
					writer.WriteQualifiedAttribute(Prefix, Aspose.Cells.StringTable.xjd(-301305796), (string)null, Aspose.Cells.EnumStringConverter.adba(factory.avnq()));
					writer.WriteFullEndElement();
					// Closes the element opened for the scope block, after its three children are
					// closed.
					writer.WriteFullEndElement();
				}
				// Closes the per-entry element, so the next entry starts as a sibling.
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
			writer.WriteNewLineIfIndented();
			// After the root is closed, the writer's formatting is switched to mode 1, which
			// affects any later output on the same writer.
			writer.SetFormatting((Aspose.Cells.IndentMode)1);
		}
	}

	/// <summary>
	/// Expands a seed into any number of bytes by digesting the seed, a four-byte counter and
	/// optional extra info once per output block, with the counter incremented between blocks.
	/// SetInput must run before Transform, since seed is only assigned there.
	/// </summary>
	internal abstract class CryptoStreamBase : Aspose.Cells.StreamBase
	{
		/// <summary>
		/// Counter value for the first block; each further block uses the next value.
		/// </summary>
		private readonly int counterStart;

		/// <summary>
		/// Shared digest: Position is read as the size of one digest output, and ReadBytes takes
		/// each finished block.
		/// </summary>
		private readonly Aspose.Cells.IByteStream digest;

		private byte[] seed;

		/// <summary>
		/// Null when the input carried only a seed; then nothing follows the counter in each
		/// block's input.
		/// </summary>
		private byte[] otherInfo;

		protected CryptoStreamBase(int start, Aspose.Cells.IByteStream stream)
		{
			counterStart = start;
			digest = stream;
		}

		/// <summary>
		/// Tests for a pair (seed plus extra info) first, then for a single-value input; any other
		/// type throws ArgumentException. Each call replaces both fields, so a single-value call
		/// clears extra info left by an earlier pair.
		/// </summary>
		public void SetInput(Aspose.Cells.ByteSequenceBase parameters)
		{
			Aspose.Cells.ByteArrayPair3 pair = parameters as Aspose.Cells.ByteArrayPair3;
			if (pair != null)
			{
				seed = pair.GetPrimaryBytes();
				otherInfo = pair.GetSecondaryBytes();
				return;
			}
			Aspose.Cells.hsf single = parameters as Aspose.Cells.hsf;
			if (single != null)
			{
				seed = single.bjtw();
				otherInfo = null;
				return;
			}
			throw new System.ArgumentException(Aspose.Cells.StringTable.xjd(-301797132));
		}

		[System.Runtime.CompilerServices.SpecialName]
		public Aspose.Cells.IByteStream Source()
		{
			return digest;
		}

		/// <summary>
		/// Fills length bytes of output from offset and returns the requested length. With a
		/// 32-byte digest and length 50, block one uses counterStart and writes 32 bytes straight
		/// into output, leaving 18. Block two uses counterStart+1 and goes to a scratch buffer, of
		/// which only the first 18 bytes are copied; the result is 50.
		/// </summary>
		public int Transform(byte[] output, int offset, int length)
		{
			Aspose.Cells.ArgumentChecks.bmuy(output, offset, length, Aspose.Cells.StringTable.xjd(-301823028));
			digest.Flush();
			int count = length;
			int digestSize = digest.Position();
			// The counter is 32-bit, so at most 4294967295 blocks can be produced; the bound is
			// computed as a long, so the product cannot overflow int.
			if (count > 4294967295L * digestSize)
			{
				throw new System.ArgumentException(Aspose.Cells.StringTable.xjd(-301823216));
			}
			uint counter = (uint)counterStart;
			byte[] counterBytes = new byte[4];
			while (length > 0)
			{
				Aspose.Cells.ByteConverter2.bujl(counter, counterBytes, 0);
				digest.WriteBytes(seed, 0, seed.Length);
				digest.WriteBytes(counterBytes, 0, 4);
				if (otherInfo != null)
				{
					digest.WriteBytes(otherInfo, 0, otherInfo.Length);
				}
				// A short final block must not be read straight into output, which may lack room
				// for a whole digest, so it goes through a scratch buffer and is truncated on
				// copy.
				if (length < digestSize)
				{
					byte[] block = new byte[digestSize];
					digest.ReadBytes(block, 0);
					System.Array.Copy((System.Array)block, 0, (System.Array)output, offset, length);
					break;
				}
				digest.ReadBytes(output, offset);
				offset += digestSize;
				length -= digestSize;
				counter++;
			}
			return count;
		}
	}

	/// <summary>
	/// Static helpers for font text; ApplyFontTokens is the entry point, and the other methods
	/// classify or apply single tokens.
	/// </summary>
	internal sealed class FontSpecParser
	{
		public FontSpecParser()
		{
		}

		/// <summary>
		/// Does nothing unless text contains a space, so a one-word value is ignored. Each token is
		/// tested as italic, then bold, then size or style suffix, and the first match wins.
		/// Anything else is tried as a font name, so when several tokens fall through, each
		/// overwrites Font.Name and the last accepted one stays.
		/// </summary>
		public static void ApplyFontTokens(Aspose.Cells.Font font, string text)
		{
			if (text.IndexOf(' ') != -1)
			{
				foreach (string token in text.Split(new char[]{' '}))
				{
					if (IsItalicName(token))
					{
						ApplyItalic(font, token);
					}
					else if (IsBoldName(token))
					{
						ApplyBold(font, token);
					}
					else if (IsStyleSuffix(token))
					{
						ApplySize(font, token);
					}
					else
					{
						ApplyFontName(token, font);
					}
				}
			}
		}

		/// <summary>
		/// True for tokens ending in one of five suffixes, or matching one of the case-insensitive
		/// names of IsWeightName; such tokens are routed to ApplySize.
		/// </summary>
		public static bool IsStyleSuffix(string token)
		{
			if (token.EndsWith(Aspose.Cells.StringTable.xjd(-301412079)) || token.EndsWith(Aspose.Cells.StringTable.xjd(-301252980)) || token.EndsWith(Aspose.Cells.StringTable.xjd(-301452304)) || token.EndsWith(Aspose.Cells.StringTable.xjd(-301423968)) || token.EndsWith(Aspose.Cells.StringTable.xjd(-301268079)) || IsWeightName(token))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Exact, case-sensitive match against two names; ApplyItalic repeats the same test, so
		/// calling it after this check sets italic to true.
		/// </summary>
		public static bool IsItalicName(string token)
		{
			if (Aspose.Cells.StringTable.xjd(-301255798).Equals(token) || Aspose.Cells.StringTable.xjd(-301264058).Equals(token))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Exact match against twelve strings; a null token is answered false before any
		/// comparison.
		/// </summary>
		public static bool IsBoldName(string token)
		{
			if (token == null)
			{
				return false;
			}
			return token == Aspose.Cells.StringTable.xjd(-301265937)
				|| token == Aspose.Cells.StringTable.xjd(-301264720)
				|| token == Aspose.Cells.StringTable.xjd(-301264733)
				|| token == Aspose.Cells.StringTable.xjd(-301264739)
				|| token == Aspose.Cells.StringTable.xjd(-301264757)
				|| token == Aspose.Cells.StringTable.xjd(-301264767)
				|| token == Aspose.Cells.StringTable.xjd(-301264641)
				|| token == Aspose.Cells.StringTable.xjd(-301264651)
				|| token == Aspose.Cells.StringTable.xjd(-301264669)
				|| token == Aspose.Cells.StringTable.xjd(-301255803)
				|| token == Aspose.Cells.StringTable.xjd(-301376116)
				|| token == Aspose.Cells.StringTable.xjd(-301264679);
		}

		public static void ApplyItalic(Aspose.Cells.Font font, string token)
		{
			font.IsItalic = token.Equals(Aspose.Cells.StringTable.xjd(-301255798)) || token.Equals(Aspose.Cells.StringTable.xjd(-301264058));
		}

		/// <summary>
		/// One reserved string leaves IsBold unchanged. A token containing the first bold name as a
		/// substring sets it, and two exact strings clear it. Otherwise, when stv accepts the
		/// token, bold is set only if adbk yields 700 or more, so 700 or 900 set it and 400 clears
		/// it; a throwing conversion or any other token also clears it.
		/// </summary>
		public static void ApplyBold(Aspose.Cells.Font font, string token)
		{
			if (Aspose.Cells.StringTable.xjd(-301351619).Equals(token))
			{
				return;
			}
			if (token.IndexOf(Aspose.Cells.StringTable.xjd(-301265937)) != -1)
			{
				font.IsBold = true;
				return;
			}
			if (token == Aspose.Cells.StringTable.xjd(-301264681))
			{
				font.IsBold = false;
				return;
			}
			if (token == Aspose.Cells.StringTable.xjd(-301354286))
			{
				font.IsBold = false;
				return;
			}
			if (Aspose.Cells.DoubleFormatter.stv(token))
			{
				try
				{
					font.IsBold = Aspose.Cells.EnumStringConverter.adbk(token) >= 700;
				}
				catch
				{
					font.IsBold = false;
				}
			}
			else
			{
				font.IsBold = false;
			}
		}

		/// <summary>
		/// Parses the token with the current DoubleSize as the reference value and keeps the result
		/// only in the inclusive range 1 to 409; e.g. 500 or 0.5 leaves the size unchanged.
		/// </summary>
		public static void ApplySize(Aspose.Cells.Font font, string token)
		{
			double size = Aspose.Cells.CssValueFormatter.ParseLengthValue(font.DoubleSize, token, 0);
			if (size >= 1 && size <= 409)
			{
				font.DoubleSize = size;
			}
		}

		/// <summary>
		/// The digits 1 to 7 are accepted outright; any other token depends on stv.
		/// </summary>
		public static bool IsSizeToken(string token)
		{
			switch (token)
			{
				case "1":
				case "2":
				case "3":
				case "4":
				case "5":
				case "6":
				case "7":
					return true;
				default:
					return Aspose.Cells.DoubleFormatter.stv(token);
			}
		}

		/// <summary>
		/// Mode 1 returns the parsed number as is, and any mode other than 0 and 1 scales it with
		/// the current DPI. Mode 0 scales values above 7 the same way and otherwise maps the digits
		/// 1 to 7 through a fixed table; e.g. 3 gives 12 and 7 gives 36. Any other text whose value
		/// is 7 or less falls back to 10.
		/// </summary>
		public static double ToPointSize(string text, int mode)
		{
			double value = Aspose.Cells.EnumStringConverter.adbd(text);
			if (mode != 0)
			{
				if (mode == 1)
				{
					return value;
				}
				return Aspose.Cells.UnitConverter3.ScaleToPoints(value, (double)Aspose.Cells.UnitConverter3.GetDpi());
			}
			if (value > 7)
			{
				return Aspose.Cells.UnitConverter3.ScaleToPoints(value, (double)Aspose.Cells.UnitConverter3.GetDpi());
			}
			switch (text)
			{
				case "1":
					return 7.5;
				case "2":
					return 10;
				case "3":
					return 12;
				case "4":
					return 13.5;
				case "5":
					return 18;
				case "6":
					return 24;
				case "7":
					return 36;
				default:
					return 10;
			}
		}

		/// <summary>
		/// Lower-cases the token first, so matching against these nine names is case-insensitive;
		/// they are the same nine names that GetRelativeScale maps to multipliers.
		/// </summary>
		public static bool IsWeightName(string token)
		{
			string lower = token.ToLower();
			if (lower == null)
			{
				return false;
			}
			return lower == Aspose.Cells.StringTable.xjd(-301264701)
				|| lower == Aspose.Cells.StringTable.xjd(-301264836)
				|| lower == Aspose.Cells.StringTable.xjd(-301264851)
				|| lower == Aspose.Cells.StringTable.xjd(-301264865)
				|| lower == Aspose.Cells.StringTable.xjd(-301264887)
				|| lower == Aspose.Cells.StringTable.xjd(-301264773)
				|| lower == Aspose.Cells.StringTable.xjd(-301264777)
				|| lower == Aspose.Cells.StringTable.xjd(-301361020)
				|| lower == Aspose.Cells.StringTable.xjd(-301264797);
		}

		/// <summary>
		/// Multiplier for each IsWeightName name, compared after lower-casing, with unknown tokens
		/// giving 1; two different names both give 1.2, and results range from 0.75 to 3.6.
		/// </summary>
		public static double GetRelativeScale(string token)
		{
			string lower = token.ToLower();
			if (lower == Aspose.Cells.StringTable.xjd(-301264701))
			{
				return 0.8;
			}
			if (lower == Aspose.Cells.StringTable.xjd(-301264836))
			{
				return 3.6;
			}
			if (lower == Aspose.Cells.StringTable.xjd(-301264851))
			{
				return 1;
			}
			if (lower == Aspose.Cells.StringTable.xjd(-301264865))
			{
				return 2.4;
			}
			if (lower == Aspose.Cells.StringTable.xjd(-301264887))
			{
				return 0.75;
			}
			if (lower == Aspose.Cells.StringTable.xjd(-301264773))
			{
				return 1.2;
			}
			if (lower == Aspose.Cells.StringTable.xjd(-301264777))
			{
				return 1.8;
			}
			if (lower == Aspose.Cells.StringTable.xjd(-301361020))
			{
				return 1.4;
			}
			if (lower == Aspose.Cells.StringTable.xjd(-301264797))
			{
				return 1.2;
			}
			return 1;
		}

		/// <summary>
		/// Rejects null or empty names, names over 30 characters, names with a parenthesis and
		/// names containing one further string, leaving Font.Name untouched. The length test runs
		/// on the raw token, before the removals below shorten it.
		/// </summary>
		public static void ApplyFontName(string name, Aspose.Cells.Font font)
		{
			if (string.IsNullOrEmpty(name) || name.Length > 30 || name.IndexOf('(') >= 0 || name.IndexOf(')') >= 0 || name.IndexOf(Aspose.Cells.StringTable.xjd(-301217553)) >= 0)
			{
				return;
			}
			name = name.Replace(Aspose.Cells.StringTable.xjd(-301352431), string.Empty).Replace(Aspose.Cells.StringTable.xjd(-301356183), string.Empty);
			// Only names containing a line break are passed through the regex replacement; others
			// skip it.
			if (name.IndexOf('\n') != -1)
			{
				name = Aspose.Cells.RegexPatterns.CellRefPattern.Replace(name, Aspose.Cells.StringTable.xjd(-301352415));
			}
			string[] parts = name.Split(new char[]{','});
			string first = name;
			// With no comma the whole cleaned name is used; otherwise only the text before the
			// first comma is kept.
			if (parts.Length > 1)
			{
				first = parts[0];
			}
			// Two reserved results are never assigned, so the font keeps its previous name for
			// them.
			if (!(first == Aspose.Cells.StringTable.xjd(-301262516)) && !(first == Aspose.Cells.StringTable.xjd(-301351619)))
			{
				font.Name = first;
			}
		}
	}

	/// <summary>
	/// Tagged record with a fixed tag whose payload is a constant byte table; the constructor only
	/// sets the tag, so BuildPayload must be called to fill size and data.
	/// </summary>
	internal sealed class BinaryBlobRecord : Aspose.Cells.TaggedBlock
	{
		internal BinaryBlobRecord()
		{
			SetTag((short)425);
		}

		internal void BuildPayload()
		{
			// The size is set independently of the length of Data, so editing the table requires
			// updating this value to match.
			SetSize((short)87);
			Data = new byte[]{20, 128, 6, 255, 1, 0, 0, 0, 82, 26, 251, 131, 117, 0, 174, 70, 142, 162, 36, 108, 94, 6, 56, 108, 0, 0, 0, 0, 0, 0, 0, 0, 252, 3, 0, 0, 89, 2, 0, 0, 88, 2, 251, 12, 63, 63, 1, 0, 0, 0, 17, 0, 1, 74, 0, 97, 0, 109, 0, 105, 0, 101, 0, 32, 0, 70, 0, 111, 0, 114, 0, 100, 0, 32, 0, 45, 0, 32, 0, 42, 78, 186, 78, 198, 137, 98, 151};
		}
	}

	/// <summary>
	/// ArrayList with a typed indexer that returns items as SectionEntry, giving null for items of
	/// another type.
	/// </summary>
	internal sealed class IndexedItemList : System.Collections.ArrayList
	{
		public IndexedItemList()
		{
		}

		/// <summary>
		/// Linear scan returning adux of the first entry whose aduw equals key, or -1 when none
		/// does; later entries with the same key are never reached.
		/// </summary>
		internal int FindValueByKey(int key)
		{
			for (int index = 0; index < Count; index++)
			{
				if (this[index].aduw == key)
				{
					return this[index].adux;
				}
			}
			return -1;
		}

		/// <summary>
		/// Named indexer that hides the object indexer of ArrayList; the setter stores the value as
		/// given.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Entry")]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Aspose.Cells.SectionEntry this[int index]
		{
			get
			{
				return base[index] as Aspose.Cells.SectionEntry;
			}
			set
			{
				base[index] = (object)value;
			}
		}
	}

	/// <summary>
	/// Search filter whose exclusion tests decide which nodes and formula cells the base search
	/// leaves out.
	/// </summary>
	internal sealed class ValueCheckFilter : Aspose.Cells.CellSearchBase
	{
		private readonly bool skipHidden;

		internal ValueCheckFilter(Aspose.Cells.EvalContext3 context, Aspose.Cells.IContentMutator mutator, bool force) : base(context, mutator)
		{
			// Decided once here: with force set, node exclusion is on regardless of the context;
			// otherwise the alwv.abat check on alwt decides, and later changes to the context are
			// not seen.
			skipHidden = force || context.alwv.abat(context.alwt);
		}

		protected override bool IsExcluded(Aspose.Cells.TreeNode node)
		{
			// Excludes a node only when skipHidden is on and yym accepts the node's flags.
			return skipHidden && Aspose.Cells.BorderStyles.yym(node.GetFlags());
		}

		protected override bool IsExcluded(Aspose.Cells.FormulaCell cell)
		{
			// avde runs, with the inherited asjs, only while avdp reports false, so avdq is always
			// read after that preparation step.
			if (!cell.avdp())
			{
				cell.avde(asjs);
			}
			return cell.avdq();
		}
	}

	/// <summary>
	/// Reads rich value XML and registers the resulting objects in the load context's formula map.
	/// </summary>
	internal sealed class RichValueReader
	{
		private Aspose.Cells.WorkbookLoadContext context;

		internal RichValueReader(Aspose.Cells.WorkbookLoadContext loadContext)
		{
			context = loadContext;
		}

		/// <summary>
		/// Moves into the root element and walks its children; matching elements are collected into
		/// slots and turned into rich values, and all other children are skipped whole.
		/// </summary>
		internal void ReadRichValues(Aspose.Cells.XmlTokenReader reader, System.Collections.Hashtable files)
		{
			reader.MoveToContent();
			reader.Read();
			while (Aspose.Cells.DocumentHelpers.AdvanceToStart(reader))
			{
				if (reader.GetQualifiedName() == Aspose.Cells.StringTable.xjd(-301178439))
				{
					// A fresh seven-slot array per element, so slots not found inside it stay
					// null: 0 and 1 come from one child, 2 is the file key, and 3 to 6 are
					// optional picture numbers.
					string[] values = new string[7];
					ReadRichValueElement(reader, values);
					Aspose.Cells.PictureRichValue picture;
					Aspose.Cells.FilePathInfo file;
					Aspose.Cells.CellRichValue richValue;
					Aspose.Cells.TableStyles store = context.SourceWorkbook.Worksheets.cjgo();
					string key = values[2];
					// Hashtable rejects a null key, so slot 2 must have been filled; an unknown
					// key yields null, and the element is then dropped without creating a rich
					// value.
					file = (Aspose.Cells.FilePathInfo)files[(object)key];
					if (file != null)
					{
						richValue = store.btbr(file.usageCount, values[0], values[1], context.SourceWorkbook.Worksheets);
						// Stored under slot 0, replacing any earlier rich value with the same key.
						context.formulaMap[(object)values[0]] = (object)richValue;
						picture = (object)richValue as Aspose.Cells.PictureRichValue;
						if (picture != null)
						{
							// Each of the four picture values is set only when its attribute was
							// present, so absent ones keep the values the created object already
							// had.
							if (values[3] != null)
							{
								picture.columnIndex = (int)Aspose.Cells.NumberFormatter.aped(values[3]);
							}
							if (values[4] != null)
							{
								picture.rowSpan = (int)Aspose.Cells.NumberFormatter.aped(values[4]);
							}
							if (values[5] != null)
							{
								picture.colSpan = (int)Aspose.Cells.NumberFormatter.aped(values[5]);
							}
							if (values[6] != null)
							{
								picture.flagValue = (int)Aspose.Cells.NumberFormatter.aped(values[6]);
							}
						}
					}
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}

		/// <summary>
		/// Recursive: five container names descend with the same array, so values anywhere below
		/// the element land in the same slots, and a later occurrence overwrites an earlier one.
		/// Four leaf names copy their attributes into fixed slots, and anything else is skipped
		/// whole.
		/// </summary>
		private void ReadRichValueElement(Aspose.Cells.XmlTokenReader reader, string[] values)
		{
			// An empty element has no children, so it is skipped and the slots stay as they were.
			if (reader.IsEmptyElement())
			{
				reader.SkipElementContent();
				return;
			}
			// Steps past the start tag so that the loop sees the children.
			reader.Read();
			while (Aspose.Cells.DocumentHelpers.AdvanceToStart(reader))
			{
				string name = reader.GetQualifiedName();
				if (name == Aspose.Cells.StringTable.xjd(-301150728) || name == Aspose.Cells.StringTable.xjd(-301139687) || name == Aspose.Cells.StringTable.xjd(-301151081) || name == Aspose.Cells.StringTable.xjd(-301153541) || name == Aspose.Cells.StringTable.xjd(-301151020))
				{
					ReadRichValueElement(reader, values);
				}
				else if (name == Aspose.Cells.StringTable.xjd(-301151977))
				{
					values[0] = reader.GetAttributeValue(Aspose.Cells.StringTable.xjd(-301357850), (string)null);
					values[1] = reader.GetAttributeValue(Aspose.Cells.StringTable.xjd(-301107073), (string)null);
					reader.SkipElementContent();
				}
				else if (name == Aspose.Cells.StringTable.xjd(-301116848))
				{
					values[2] = reader.GetAttributeValue(Aspose.Cells.StringTable.xjd(-301242147), (string)null);
					reader.SkipElementContent();
				}
				else if (name == Aspose.Cells.StringTable.xjd(-301417442))
				{
					values[3] = reader.GetAttributeValue(Aspose.Cells.StringTable.xjd(-301208323), (string)null);
					values[4] = reader.GetAttributeValue(Aspose.Cells.StringTable.xjd(-301255337), (string)null);
					reader.SkipElementContent();
				}
				else if (name == Aspose.Cells.StringTable.xjd(-301125075))
				{
					values[5] = reader.GetAttributeValue(Aspose.Cells.StringTable.xjd(-301136309), (string)null);
					values[6] = reader.GetAttributeValue(Aspose.Cells.StringTable.xjd(-301408356), (string)null);
					reader.SkipElementContent();
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}
	}

	/// <summary>
	/// Attribute map whose identity is its owner key alone: two maps with equal keys are equal
	/// whatever entries they hold.
	/// </summary>
	internal sealed class ResourceKeyMap : Aspose.Cells.AttributeMapBase
	{
		private readonly Aspose.Cells.FlagOperand ownerKey;

		/// <summary>
		/// Both constructors reject a null key with ArgumentNullException; this one gives the base
		/// a new empty Dictionary.
		/// </summary>
		public ResourceKeyMap(Aspose.Cells.FlagOperand key) : base(new System.Collections.Generic.Dictionary<Aspose.Cells.ObjectIdentifier, Aspose.Cells.WritableContent>())
		{
			ownerKey = key ?? throw new System.ArgumentNullException(Aspose.Cells.StringTable.xjd(-301829564));
		}

		public ResourceKeyMap(Aspose.Cells.FlagOperand key, System.Collections.Generic.IDictionary<Aspose.Cells.ObjectIdentifier, Aspose.Cells.WritableContent> map) : base(map)
		{
			ownerKey = key ?? throw new System.ArgumentNullException(Aspose.Cells.StringTable.xjd(-301829199));
		}

		public Aspose.Cells.FlagOperand GetOwnerKey()
		{
			return ownerKey;
		}

		public override bool Equals(object obj)
		{
			Aspose.Cells.ResourceKeyMap other = obj as Aspose.Cells.ResourceKeyMap;
			return other != null && ownerKey.Equals((object)other.ownerKey);
		}

		/// <summary>
		/// Complement of the key's hash; equal keys still give equal hashes, so this agrees with
		/// Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return ~ownerKey.GetHashCode();
		}
	}

	/// <summary>
	/// Plain field bag with no behaviour of its own.
	/// </summary>
	internal sealed class SheetSettingsInfo
	{
		internal string name;
		internal string reference;
		internal int left;
		internal int top;
		internal int width;
		internal int height;
		internal int zOrder;
		/// <summary>
		/// These three start at -1, unlike the other numeric fields, which start at the default 0.
		/// </summary>
		internal int rowIndex = -1;
		internal int columnIndex = -1;
		internal int levelIndex = -1;

		public SheetSettingsInfo()
		{
		}
	}

	/// <summary>
	/// Text format that keeps a colour and lazily builds its drawing font from the owning component
	/// set's container.
	/// </summary>
	internal sealed class StyleFontColor : Aspose.Cells.TextFormatBase
	{
		internal StyleFontColor(Aspose.Cells.AxisLayoutData data) : base(data)
		{
			// The colour is black until it is set.
			adwa = System.Drawing.Color.Black;
		}

		internal Aspose.Cells.SheetComponentSet GetWrapped()
		{
			// Owner must be a SheetComponentSet, or the cast throws InvalidCastException.
			return (Aspose.Cells.SheetComponentSet)(object)Owner;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override System.Drawing.Font GetDrawingFont()
		{
			// On the first call with no font, builds one from the container's zty value and also
			// sets the colour from the container's ztz value, so a colour set earlier is
			// overwritten at that moment. A font assigned through SetDrawingFont beforehand skips
			// this step and keeps the colour.
			if (advy == null)
			{
				advy = Aspose.Cells.DrawingUtils.aove(GetWrapped().GetContainer().zty());
				SetFontColor(((Aspose.Cells.SheetComponentSet)(object)Owner).GetContainer().ztz());
			}
			return advy;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override void SetDrawingFont(System.Drawing.Font font)
		{
			advy = font;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override System.Drawing.Color GetFontColor()
		{
			return adwa;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override void SetFontColor(System.Drawing.Color color)
		{
			adwa = color;
		}

		internal float GetScaleFactor2()
		{
			// Returns the inherited FontSize unchanged; SetScaleFactor writes the same property.
			return FontSize;
		}

		internal void SetScaleFactor(float size)
		{
			FontSize = size;
		}
	}

	/// <summary>
	/// Encodable blob whose byte count is fixed when it is built, either read from a source or
	/// taken from an array.
	/// </summary>
	internal abstract class FixedLengthBlob : Aspose.Cells.Asn1Encodable, Aspose.Cells.IDerEncodable
	{
		private readonly byte[] contents;

		/// <summary>
		/// Rejects a length above OwnerHandle.mrx with IOException before allocating, then lets the
		/// source fill exactly length bytes.
		/// </summary>
		internal FixedLengthBlob(int length, Aspose.Cells.BlockSource source)
		{
			if (length > Aspose.Cells.OwnerHandle.mrx)
			{
				throw new System.IO.IOException(string.Format(Aspose.Cells.StringTable.xjd(-301780423), (object)Aspose.Cells.OwnerHandle.mrx, (object)length));
			}
			contents = new byte[length];
			source.bxqw(contents);
		}

		internal FixedLengthBlob(int length, byte[] data)
		{
			// The array must hold exactly length bytes; it is copied, so later changes to data do
			// not reach this blob.
			if (data.Length != length)
			{
				throw new System.ArgumentException(string.Format(Aspose.Cells.StringTable.xjd(-301780457), (object)length, (object)data.Length));
			}
			contents = new byte[length];
			System.Array.Copy((System.Array)data, 0, (System.Array)contents, 0, length);
		}

		/// <summary>
		/// Writes the raw contents through yza.
		/// </summary>
		public override void mtu(Aspose.Cells.EncodingWriter writer)
		{
			writer.yza(contents);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public virtual string ContentType()
		{
			return Aspose.Cells.StringTable.xjd(-301777524);
		}

		/// <summary>
		/// Any IOException from the base encoding turns into a null result, so callers must handle
		/// null.
		/// </summary>
		public override byte[] mtu()
		{
			try
			{
				return base.mtu();
			}
			catch (System.IO.IOException)
			{
			}
			return null;
		}

		public virtual byte[] CopyBytes()
		{
			return Aspose.Cells.ArrayCopier.acrp(contents);
		}

		/// <summary>
		/// Returns the stored array itself, so any change made by the caller alters the blob.
		/// </summary>
		internal virtual byte[] GetBytes()
		{
			return contents;
		}
	}

	/// <summary>
	/// Accumulates a numeric sum over formula values, with rollupMode deciding which kinds count
	/// and whether the latest number is held back.
	/// </summary>
	internal sealed class SumAggregator : Aspose.Cells.IContentMutator
	{
		protected readonly bool ignoreErrors;

		private double sum;

		private bool hasPending;

		private double pendingValue;

		/// <summary>
		/// Mode read by every Replace call: 64 accepts booleans and converts other values, and 32
		/// holds back the latest number as pendingValue; any other mode refuses booleans and other
		/// values.
		/// </summary>
		protected Aspose.Cells.ValueKind6 rollupMode = (Aspose.Cells.ValueKind6)64;

		public SumAggregator(bool ignore)
		{
			ignoreErrors = ignore;
		}

		public void Resize(int rows, int columns)
		{
			// Clears the sum and the pending number; rows and columns are not used.
			sum = 0;
			hasPending = false;
		}

		public void Apply(Aspose.Cells.Cursor2 cursor, Aspose.Cells.EvalContext3 context)
		{
			rollupMode = Aspose.Cells.CellValueCoercer.ResolveReferenceMode(cursor, context);
		}

		public void Apply(Aspose.Cells.ValueKind6 mode, Aspose.Cells.EvalContext3 context)
		{
			rollupMode = mode;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public Aspose.Cells.FormulaValue2 Take()
		{
			// Adds a still-pending number via SumWithCancellation. In mode 32, after 3 and 5, sum
			// is 3 and 5 is pending, so this call combines 3 with 5; calling again without new
			// values returns the same sum.
			if (hasPending)
			{
				sum = Aspose.Cells.DoubleMath.SumWithCancellation(sum, pendingValue, true);
				hasPending = false;
			}
			return new Aspose.Cells.NumberValue(sum);
		}

		public bool Insert(Aspose.Cells.FormulaValue2 value)
		{
			return value.nqk();
		}

		public bool Remove(Aspose.Cells.FormulaValue2 value)
		{
			return value.nqk();
		}

		/// <summary>
		/// Returns null when the value was added, FalseInstance when it is skipped, and an error
		/// value for an error when ignoreErrors is false or when conversion fails.
		/// </summary>
		public Aspose.Cells.FormulaValue2 Replace(Aspose.Cells.FormulaValue2 value, Aspose.Cells.EvalContext3 context)
		{
			value = value.nql(context);
			Aspose.Cells.ValueKind4 kind = value.GetValueKind();
			switch (kind)
			{
				case Aspose.Cells.ValueKind4.Null:
					// In mode 32 a null does not flush the pending number; in other modes it adds
					// a number left pending from before the mode changed.
					if (hasPending && rollupMode != (Aspose.Cells.ValueKind6)32)
					{
						sum += pendingValue;
						hasPending = false;
					}
					return Aspose.Cells.BoolValue.FalseInstance;
				case Aspose.Cells.ValueKind4.Double:
					if (hasPending)
					{
						sum += pendingValue;
						if (rollupMode == (Aspose.Cells.ValueKind6)32)
						{
							pendingValue = ((Aspose.Cells.NumberValue)(object)value).aiuj();
						}
						else
						{
							sum += ((Aspose.Cells.NumberValue)(object)value).aiuj();
							hasPending = false;
						}
					}
					else if (rollupMode == (Aspose.Cells.ValueKind6)32)
					{
						hasPending = true;
						pendingValue = ((Aspose.Cells.NumberValue)(object)value).aiuj();
					}
					else
					{
						sum += ((Aspose.Cells.NumberValue)(object)value).aiuj();
					}
					return null;
				case Aspose.Cells.ValueKind4.Error:
					if (ignoreErrors)
					{
						return Aspose.Cells.BoolValue.FalseInstance;
					}
					return value;
				case Aspose.Cells.ValueKind4.Boolean:
					if (rollupMode != (Aspose.Cells.ValueKind6)64)
					{
						return Aspose.Cells.BoolValue.FalseInstance;
					}
					if (hasPending)
					{
						sum += pendingValue;
						hasPending = false;
					}
					if (((Aspose.Cells.BoolValue)(object)value).IsTrue())
					{
						sum++;
						return null;
					}
					return Aspose.Cells.BoolValue.FalseInstance;
				default:
					if (rollupMode != (Aspose.Cells.ValueKind6)64)
					{
						return Aspose.Cells.BoolValue.FalseInstance;
					}
					if (hasPending)
					{
						sum += pendingValue;
						hasPending = false;
					}
					// Other kinds are converted with mode 15; a failed conversion returns agsc and
					// leaves the sum unchanged.
					Aspose.Cells.NumberValue number = value.nqj(context, (Aspose.Cells.ConversionMode)15);
					if (number == null)
					{
						return Aspose.Cells.ErrorValue.agsc;
					}
					sum += number.aiuj();
					return null;
			}
		}

		/// <summary>
		/// Like Replace, but for count copies of value. In mode 32 all but one copy are added at
		/// once and one is held pending; e.g. 2 with count 4 adds 6 and holds 2, and one copy is
		/// held even when count is 0 or 1. In other modes numbers and converted values add value
		/// times count, and true adds count.
		/// </summary>
		public Aspose.Cells.FormulaValue2 ReplaceAt(Aspose.Cells.FormulaValue2 value, Aspose.Cells.EvalContext3 context, int count)
		{
			value = value.nql(context);
			Aspose.Cells.ValueKind4 kind = value.GetValueKind();
			switch (kind)
			{
				case Aspose.Cells.ValueKind4.Null:
					if (hasPending && rollupMode != (Aspose.Cells.ValueKind6)32)
					{
						sum += pendingValue;
						hasPending = false;
					}
					return Aspose.Cells.BoolValue.FalseInstance;
				case Aspose.Cells.ValueKind4.Double:
					if (hasPending)
					{
						sum += pendingValue;
						if (rollupMode == (Aspose.Cells.ValueKind6)32)
						{
							pendingValue = ((Aspose.Cells.NumberValue)(object)value).aiuj();
							if (count > 1)
							{
								sum += pendingValue * (count - 1);
							}
						}
						else
						{
							sum += ((Aspose.Cells.NumberValue)(object)value).aiuj() * count;
							hasPending = false;
						}
					}
					else if (rollupMode == (Aspose.Cells.ValueKind6)32)
					{
						hasPending = true;
						pendingValue = ((Aspose.Cells.NumberValue)(object)value).aiuj();
						if (count > 1)
						{
							sum += pendingValue * (count - 1);
						}
					}
					else
					{
						sum += ((Aspose.Cells.NumberValue)(object)value).aiuj() * count;
					}
					return null;
				case Aspose.Cells.ValueKind4.Error:
					if (ignoreErrors)
					{
						return Aspose.Cells.BoolValue.FalseInstance;
					}
					return value;
				case Aspose.Cells.ValueKind4.Boolean:
					// As in Replace, booleans and other values are refused in every mode other
					// than 64.
					if (rollupMode != (Aspose.Cells.ValueKind6)64)
					{
						return Aspose.Cells.BoolValue.FalseInstance;
					}
					if (hasPending)
					{
						sum += pendingValue;
						hasPending = false;
					}
					if (((Aspose.Cells.BoolValue)(object)value).IsTrue())
					{
						sum += count;
						return null;
					}
					return Aspose.Cells.BoolValue.FalseInstance;
				default:
					if (rollupMode != (Aspose.Cells.ValueKind6)64)
					{
						return Aspose.Cells.BoolValue.FalseInstance;
					}
					if (hasPending)
					{
						sum += pendingValue;
						hasPending = false;
					}
					Aspose.Cells.NumberValue number = value.nqj(context, (Aspose.Cells.ConversionMode)15);
					if (number == null)
					{
						return Aspose.Cells.ErrorValue.agsc;
					}
					sum += number.aiuj() * count;
					return null;
			}
		}
	}

	/// <summary>
	/// Tagged record that packs a row, a column, a kind byte, a hidden marker and UTF-16 text into
	/// a fixed-header payload.
	/// </summary>
	internal sealed class LabelRecord : Aspose.Cells.TaggedBlock
	{
		internal LabelRecord()
		{
			SetTag((short)28);
		}

		/// <summary>
		/// Layout: bytes 0 to 1 hold the row, 2 the kind, 4 the hidden marker (2 when hidden, else
		/// 0), 6 to 7 the column, 8 to 9 the character count and 10 the value 1, with the text from
		/// byte 11; bytes 3 and 5 stay zero.
		/// </summary>
		internal void WriteLabel(ushort row, byte kind, ushort column, bool isHidden, string text)
		{
			byte[] textBytes = System.Text.Encoding.Unicode.GetBytes(text);
			// Four bytes larger than the header plus text, so the last byte of Data stays zero;
			// e.g. two characters give 4 text bytes, size 16, text at 11 to 14 and byte 15 zero.
			SetSize((short)(12 + textBytes.Length));
			Data = new byte[(int)GetSize()];
			// BitConverter uses the machine byte order, which is little-endian on common
			// platforms.
			System.Array.Copy((System.Array)System.BitConverter.GetBytes(row), 0, (System.Array)Data, 0, 2);
			Data[2] = kind;
			if (isHidden)
			{
				Data[4] = 2;
			}
			System.Array.Copy((System.Array)System.BitConverter.GetBytes(column), 0, (System.Array)Data, 6, 2);
			// Stores the character count, not the byte count of the encoded text.
			System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)text.Length), 0, (System.Array)Data, 8, 2);
			Data[10] = 1;
			System.Array.Copy((System.Array)textBytes, 0, (System.Array)Data, 11, textBytes.Length);
		}
	}

	/// <summary>
	/// Holds key bytes with a decoder and a size value, and exposes the three through accessors.
	/// </summary>
	internal sealed class SaltedKeyHolder : Aspose.Cells.cbu, Aspose.Cells.IDataPayload
	{
		protected readonly byte[] keyBytes;

		protected readonly Aspose.Cells.Decoder algorithm;

		protected readonly int prefixSize;

		public SaltedKeyHolder(byte[] key, Aspose.Cells.Decoder decoder) : this(key, decoder, 4)
		{
		}

		public SaltedKeyHolder(byte[] key, Aspose.Cells.Decoder decoder, int size)
		{
			// The acrp result is stored, and Data returns this field as it is.
			keyBytes = Aspose.Cells.ArrayCopier.acrp(key);
			algorithm = decoder;
			prefixSize = size;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public byte[] Data()
		{
			return keyBytes;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public Aspose.Cells.Decoder Source()
		{
			return algorithm;
		}

		/// <summary>
		/// Reports the size given at construction (4 by default), not the length of the key bytes.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public int Length()
		{
			return prefixSize;
		}
	}
}
