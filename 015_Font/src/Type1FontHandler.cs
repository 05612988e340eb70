/*
 * When the font is a Type1FontWrapper, copies the original font bytes to this.stream until the
 * lenIv marker. It then rewrites the private section, keeping only charstring entries whose names
 * contain a lookup key. The filtered data is stored back on the wrapper and passed through a
 * StreamCipher. The result is written as a segment with a length prefix, and the original is
 * copied onward from the clearToMark marker. Any other font is copied unchanged.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Font.Glyphs;

/// <summary>
/// Represents an embedded type 1 font serializer.
/// </summary>
internal sealed class Type1FontHandler : FontHandler
{
	#region Methods         

	/// <summary>
	/// Serializes a type 1 font.
	/// </summary>
	public override void Initialize()
	{
		if (this.font is Type1FontWrapper)
		{
			var wrapper = (Type1FontWrapper)this.font;

			// Adds NotDefId only when missing, so the collection never gets a duplicate of it.
			if (!wrapper.GlyphIds().Contains(GlyphStringId.NotDefId))
				wrapper.GlyphIds().Add(GlyphStringId.NotDefId);

			Stream fontStream = this.font.FontDefinition.FileDefinitions[0].StreamSource.GetFontStream();
			byte[] original;
			using (BinaryReader reader = new BinaryReader(fontStream))
			{
				original = reader.ReadBytes((int)fontStream.Length);
			}

			System.IO.MemoryStream memory = new System.IO.MemoryStream();
			// The return inside this block still disposes the writer, which also closes
			// this.stream.
			using (BinaryWriter writer = new BinaryWriter(this.stream))
			{
				byte[] lenIv = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195471));
				byte[] charStrings = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195495));
				byte[] separator = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191924));
				byte[] separatorAlt = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191932));
				byte[] endMarker = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195514));
				byte[] endMarkerAlt = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195514));
				byte[] glyphMarker = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191959));
				byte[] nameEnd = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195520));
				byte[] nameEndAlt = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195529));
				byte[] dataEnd1 = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195542));
				byte[] dataEnd2 = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195548));
				byte[] dataEnd3 = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195562));
				byte[] dataEnd4 = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195568));
				byte[] clearToMark = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195582));
				byte[] segmentHeader = new byte[] { 128, 1 };

				byte[] outVals = ((Aspose.Font.Type1.Type1Font)wrapper.ResolvedFont()).GetPrivateSection().GetData();
				// Holds one glyph entry while it is assembled. It is sized to at least 65535 bytes
				// or the whole private data.
				byte[] byteBuf = new byte[Math.Max((int)ushort.MaxValue, outVals.Length)];
				for (int i = 0; i < original.Length; i++)
				{
					writer.Write(original[i]);
					// The current byte is already written, so on a match the next line writes only
					// the remaining marker bytes. After that, i points just past the marker.
					if (i != original.Length - 1 && ByteMatcher.MatchesAt(original, i, lenIv))
					{
						writer.Write(original, i + 1, lenIv.Length - 1);
						i += lenIv.Length;
						// Copies up to two following bytes that match either separator.
						for (int b = 0; b < 2; b++)
						{
							if (ByteMatcher.MatchesAt(original, i, separator) ||
								ByteMatcher.MatchesAt(original, i, separatorAlt))
							{
								writer.Write(original[i]);
								i++;
							}
						}

						// Disposing memWriter closes memory, but MemoryStream.ToArray still works
						// afterwards.
						using (BinaryWriter memWriter = new System.IO.BinaryWriter(memory))
						{
							for (int j = 0; j < outVals.Length; j++)
							{
								// Bytes before the charStrings marker are copied unchanged. From
								// the marker, bytes are copied up to the first separator, followed
								// by up to two separators.
								if (ByteMatcher.MatchesAt(outVals, j, charStrings))
								{
									for (; j < outVals.Length &&
											(ByteMatcher.MatchesAt(outVals, j, separator) == false) && 
											(ByteMatcher.MatchesAt(outVals, j, separatorAlt) == false); j++)
									{
										memWriter.Write(outVals[j]);
									}

									for (int b = 0; (b < 2); b++)
									{
										if (ByteMatcher.MatchesAt(outVals, j, separator) ||
											ByteMatcher.MatchesAt(outVals, j, separatorAlt))
										{
											memWriter.Write(outVals[j]);
											j++;
										}
									}

									// Walks glyph entries. The end marker copies the rest and
									// stops, a glyph marker starts an entry, and any other byte is
									// skipped and not written.
									while (j < outVals.Length)
									{
										StringBuilder name = new StringBuilder();
										if (ByteMatcher.MatchesAt(outVals, j, endMarker) ||
											ByteMatcher.MatchesAt(outVals, j, endMarkerAlt))
										{
											memWriter.Write(outVals, j, outVals.Length - j);
											j += outVals.Length - j;
											break;
										}
										else if (ByteMatcher.MatchesAt(outVals, j, glyphMarker))
										{
											int byteArrCount = 0;
											for (; j < outVals.Length &&
													(ByteMatcher.MatchesAt(outVals, j, nameEnd) == false) && 
													(ByteMatcher.MatchesAt(outVals, j, nameEndAlt) == false); j++)
											{
												byteBuf[byteArrCount++] = outVals[j];
												name.Append((char)outVals[j]);
											}
											// True when any lookup key occurs in the collected
											// name.
											bool toCompile = ContainsAnyKey(name.ToString(), wrapper.GetLookups());
											// Entry data up to any of the four end markers is
											// buffered only for kept entries.
											for (; j < outVals.Length &&
													(ByteMatcher.MatchesAt(outVals, j, dataEnd1) == false) && 
													(ByteMatcher.MatchesAt(outVals, j, dataEnd2) == false) && 
													(ByteMatcher.MatchesAt(outVals, j, dataEnd3) == false) && 
													(ByteMatcher.MatchesAt(outVals, j, dataEnd4) == false); j++)
											{
												if (toCompile) 
												{
													byteBuf[byteArrCount++] = outVals[j];
												}
											}

											// With fewer than three bytes left, the pending entry
											// is dropped and filtering ends.
											if (j + 3 > outVals.Length)
											{
												break;
											}

											if (toCompile)
											{
												byteBuf[byteArrCount++] = outVals[j];
												byteBuf[byteArrCount++] = outVals[j + 1];
												byteBuf[byteArrCount++] = outVals[j + 2];
											}

											j+= 3;
											for (int b = 0; (b < 2); b++)
											{
												if (ByteMatcher.MatchesAt(outVals, j, separator) ||
													ByteMatcher.MatchesAt(outVals, j, separatorAlt))
												{
													if (toCompile) 
													{
														byteBuf[byteArrCount++] = outVals[j];
													}
													j++;
												}
											}
											// Entries not kept are never written, which removes
											// them from the private section.
											if (toCompile)
											{
												memWriter.Write(byteBuf, 0, byteArrCount);
											}
										}
										else
										{
											j++;
										}
									}
								}
								else
								{
									memWriter.Write(outVals[j]);
								}
							}
						}

						// The filtered bytes must be stored first, because the next lines read the
						// private section back from the wrapper.
						wrapper.GetPrivateSection().SetData(memory.ToArray());
						
						StreamCipher cipher = new StreamCipher(StreamCipher.CodeMode.Charstring);
						var source = wrapper.GetPrivateSection().GetData();
						var output = new byte[source.Length];
						for (var k = 0; k < source.Length; k++)
						{
							output[k] = cipher.Decrypt(source[k]);
						}

						// Writes a segment header of 128, 2 and then the length as four
						// little-endian bytes. For example, 300 gives 44, 1, 0, 0.
						writer.Write((byte)128);
						writer.Write((byte)2);

						writer.Write((byte)output.Length);
						writer.Write((byte)(output.Length >> 8));
						writer.Write((byte)(output.Length >> 16));
						writer.Write((byte)(output.Length >> 24));
						writer.Write(output);

						// Skips original bytes until clearToMark or the last byte.
						for (; i != original.Length - 1 && !ByteMatcher.MatchesAt(original, i, clearToMark); i++) 
						{
						}

						// If a 128, 1 segment header sits six bytes earlier, it is included in the
						// copied tail.
						if (ByteMatcher.MatchesAt(original, i - 6, segmentHeader))
						{
							i -= 6;
						}

						// Returning here means only the first lenIv marker is processed.
						writer.Write(original, i, original.Length - i);
						return;
					}
				}
			}
		}
		else
		{
			// Fonts that are not wrapped are written byte for byte.
			var inReader = this.font.FontDefinition.FileDefinitions[0].StreamSource.GetFontStream();
			byte[] data;
			using (BinaryReader reader = new BinaryReader(inReader))
			{
				data = reader.ReadBytes((int)inReader.Length);
			}

			using (BinaryWriter writer = new BinaryWriter(this.stream))
			{
				writer.Write(data);
			}
		}
	}

	/// <summary>
	/// Returns true at the first key found in name, and false when lookups has no keys.
	/// </summary>
	private static bool ContainsAnyKey(string name, PendingChanges lookups)
	{
		foreach (string key in lookups.Keys) {
			if (name.IndexOf(key) != -1) return true;
		}
		return false;
	}
	#endregion
}
