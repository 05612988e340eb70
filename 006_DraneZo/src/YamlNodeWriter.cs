/*
 * Writes a text trace of YAML events from an IStyleSource, one line per event. Each event is
 * matched by type and written as a fixed marker followed by its details. Mappings, sequences and
 * scalars also get their anchor and tag, and scalars get a style marker and their escaped text.
 */
using System;
using System.IO;

internal sealed class YamlNodeWriter
{
	private readonly IStyleSource source;

	public YamlNodeWriter(IStyleSource nodeSource)
	{
		if (nodeSource == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1579430072));
		}
		source = nodeSource;
	}

	public void WriteNodes(TextWriter writer)
	{
		// Runs until the source's advance call returns false; the current item is fetched again
		// for each type check.
		while (source.__n9a7ea0a680829a5faff69b27())
		{
			if (source.__n53a3df958be80e7decce572c() is TypeAliasSymbol alias)
			{
				writer.Write(StringDecoder2.GetString(1579430733));
				writer.Write(alias.GetTarget());
			}
			else if (source.__n53a3df958be80e7decce572c() is DocumentEndEvent documentEnd)
			{
				writer.Write(StringDecoder2.GetString(1579430720));
				if (!documentEnd.GetIsImplicit())
				{
					writer.Write(StringDecoder2.GetString(1581242032));
				}
			}
			else if (source.__n53a3df958be80e7decce572c() is DocumentStartEvent documentStart)
			{
				writer.Write(StringDecoder2.GetString(1579430741));
				if (!documentStart.GetImplicit())
				{
					writer.Write(StringDecoder2.GetString(1579430766));
				}
			}
			else if (source.__n53a3df958be80e7decce572c() is MappingEndNode)
			{
				writer.Write(StringDecoder2.GetString(1579430755));
			}
			else if (source.__n53a3df958be80e7decce572c() is MappingStartEvent mappingStart)
			{
				writer.Write(StringDecoder2.GetString(1579430772));
				WriteProperties(writer, mappingStart);
			}
			else if (source.__n53a3df958be80e7decce572c() is FieldDescriptor3 scalar)
			{
				writer.Write(StringDecoder2.GetString(1579430665));
				WriteProperties(writer, scalar);
				// Plain style and any other unlisted style share the default marker.
				switch (scalar.ValueType())
				{
				default:
					writer.Write(StringDecoder2.GetString(1579430695));
					break;
				case ScalarStyle.DoubleQuoted:
					writer.Write(StringDecoder2.GetString(1580942650));
					break;
				case ScalarStyle.SingleQuoted:
					writer.Write(StringDecoder2.GetString(1579430658));
					break;
				case ScalarStyle.Folded:
					writer.Write(StringDecoder2.GetString(1579430677));
					break;
				case ScalarStyle.Literal:
					writer.Write(StringDecoder2.GetString(1579430700));
					break;
				}
				string str = scalar.Label();
				// Backspace, tab, newline, carriage return and backslash are replaced by escape
				// strings. Every other character is written as-is, including vertical tab and form
				// feed.
				for (int i = 0; i < str.Length; i++)
				{
					char c = str[i];
					switch (c)
					{
					case '\b':
						writer.Write(StringDecoder2.GetString(1580497234));
						continue;
					case '\t':
						writer.Write(StringDecoder2.GetString(1580708173));
						continue;
					case '\n':
						writer.Write(StringDecoder2.GetString(1580709562));
						continue;
					case '\r':
						writer.Write(StringDecoder2.GetString(1580708164));
						continue;
					case '\\':
						writer.Write(StringDecoder2.GetString(1580669046));
						continue;
					// These cases leave the switch, so the character itself is written, as for any
					// unlisted character.
					case '\v':
					case '\f':
						break;
					}
					writer.Write(c);
				}
			}
			else if (source.__n53a3df958be80e7decce572c() is SequenceEndNode)
			{
				writer.Write(StringDecoder2.GetString(1579430718));
			}
			else if (source.__n53a3df958be80e7decce572c() is SequenceMarker sequenceStart)
			{
				writer.Write(StringDecoder2.GetString(1579430707));
				WriteProperties(writer, sequenceStart);
			}
			else if (source.__n53a3df958be80e7decce572c() is EndOfStreamToken)
			{
				writer.Write(StringDecoder2.GetString(1579430852));
			}
			else if (source.__n53a3df958be80e7decce572c() is StreamStartEvent)
			{
				writer.Write(StringDecoder2.GetString(1579430873));
			}
			// Runs for every item, so an event of an unmatched type still produces an empty line.
			writer.WriteLine();
		}
	}

	private void WriteProperties(TextWriter writer, ContextualHandler2 node)
	{
		AnchorValue anchor = node.GetOwner();
		// The anchor is written only when fycs() is false.
		if (!anchor.fycs())
		{
			writer.Write(StringDecoder2.GetString(1579430866));
			writer.Write((object)node.GetOwner());
		}
		PathPattern tag = node.GetSource();
		// The tag is written only when IsNull() is false, followed by a closing string.
		if (!tag.IsNull())
		{
			writer.Write(StringDecoder2.GetString(1579430885));
			tag = node.GetSource();
			writer.Write(tag.Value());
			writer.Write(StringDecoder2.GetString(1580706472));
		}
	}
}
