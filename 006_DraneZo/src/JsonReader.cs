/// <summary>
/// Writes the font file of the source's first resource to Stream, and when the source is a
/// SubscriptionHub it rewrites one section along the way. Bytes are copied up to a section marker.
/// The hub's data is then filtered entry by entry, keeping only entries whose text contains a key
/// of the hub's pending changes. The filtered data is stored back on the hub, run byte by byte
/// through a StreamCipher3 and written as a segment with a six-byte header. The original section up
/// to the trailer marker is skipped and the rest is copied unchanged; any other source is copied
/// verbatim.
/// </summary>
internal sealed class JsonReader : ContentReader3 {
    public override void Process() {
        // The hub also gets the shared empty LabelValue2 among its observers, added only when
        // absent.
        if ((object)Source is SubscriptionHub) {
            SubscriptionHub hub = ((SubscriptionHub)((object)Source));
            if (!hub.GetObservers().Contains(LabelValue2.GetEmptyInstance())) {
                hub.GetObservers().Add(LabelValue2.GetEmptyInstance());
            }
            // The whole file is read at once, so its stream must report Length and its size must
            // fit in an int; disposing the reader disposes this stream too.
            System.IO.Stream input = Source.Context().GetResources()[0].GetFontFile().GetStream();
            byte[] fontData;
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(input)) {
                fontData = reader.ReadBytes(((int)(input.Length)));
            }
            // Receives the filtered data; the inner using closes it, but MemoryStream.ToArray
            // still works on a closed stream, which the code after the loop relies on.
            System.IO.MemoryStream subset = new System.IO.MemoryStream();
            // Disposing this writer also disposes Stream, so Process ends with its output closed.
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(Stream)) {
                byte[] sectionStart = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580469403));
                byte[] dictionaryStart = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580469411));
                byte[] lineBreak1 = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706482));
                byte[] lineBreak2 = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706464));
                byte[] endMarker1 = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580668665));
                byte[] endMarker2 = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580668665));
                byte[] glyphStart = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580711127));
                byte[] nameEnd1 = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470092));
                byte[] nameEnd2 = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470087));
                byte[] glyphEnd1 = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470110));
                byte[] glyphEnd2 = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470096));
                byte[] glyphEnd3 = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470122));
                byte[] glyphEnd4 = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470140));
                byte[] trailerMarker = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470134));
                // Two-byte marker used to find the segment header that sits in front of the
                // trailer.
                byte[] segmentHeader = new byte[] {
                        128,
                        1};
                // Scratch buffer for one entry; a kept entry longer than 65535 bytes does not fit.
                byte[] glyph = new byte[65535];
                int position = 0;
                // The data to filter, taken from the hub's lazily created inner object.
                byte[] privateData = ((MetadataProvider3)((object)hub.GetLazyInner())).GetContext().GetData();
                // Each byte is written before it is tested, so when the section marker starts here
                // its first byte is already out and only the remaining bytes are written next.
                for (position = 0; (position < fontData.Length); position++) {
                    writer.Write(fontData[position]);
                    if (((position != (fontData.Length - 1))
                                && BinaryHelpers.MatchesAt(fontData, position, sectionStart))) {
                        writer.Write(fontData, (position + 1), (sectionStart.Length - 1));
                        // Moves past the marker; a 6-byte marker at position 100 leaves position
                        // at 106.
                        position += sectionStart.Length;
                        // Copies at most two line-break bytes, one byte per match.
                        for (int i = 0; (i < 2); i++) {
                            if ((BinaryHelpers.MatchesAt(fontData, position, lineBreak1)
                                        || BinaryHelpers.MatchesAt(fontData, position, lineBreak2))) {
                                writer.Write(fontData[position]);
                                position++;
                            }
                        }
                        using (System.IO.BinaryWriter subsetWriter = new System.IO.BinaryWriter(subset)) {
                            for (int index = 0; (index < privateData.Length); index++) {
                                // Bytes before the dictionary marker are copied as they are.
                                if (BinaryHelpers.MatchesAt(privateData, index, dictionaryStart)) {
                                    // Copies the dictionary line up to its line break.
                                    for (; (!BinaryHelpers.MatchesAt(privateData, index, lineBreak1)
                                                && !BinaryHelpers.MatchesAt(privateData, index, lineBreak2)); index++) {
                                        subsetWriter.Write(privateData[index]);
                                    }
                                    for (int j = 0; (j < 2); j++) {
                                        if ((BinaryHelpers.MatchesAt(privateData, index, lineBreak1)
                                                    || BinaryHelpers.MatchesAt(privateData, index, lineBreak2))) {
                                            subsetWriter.Write(privateData[index]);
                                            index++;
                                        }
                                    }
                                    // Entry loop: an end marker copies the rest and stops, a glyph
                                    // marker starts an entry, and any other byte is skipped
                                    // without being copied.
                                    while (index < privateData.Length) {
                                        System.Text.StringBuilder name = new System.Text.StringBuilder();
                                        if ((BinaryHelpers.MatchesAt(privateData, index, endMarker1)
                                                    || BinaryHelpers.MatchesAt(privateData, index, endMarker2))) {
                                            subsetWriter.Write(privateData, index, (privateData.Length - index));
                                            index += (privateData.Length - index);
                                            break;
                                        }
                                        else if (BinaryHelpers.MatchesAt(privateData, index, glyphStart)) {
                                            int length = 0;
                                            // The entry's opening text, marker included, goes both
                                            // into the buffer and into the name that IsUsed tests.
                                            for (; (!BinaryHelpers.MatchesAt(privateData, index, nameEnd1)
                                                        && !BinaryHelpers.MatchesAt(privateData, index, nameEnd2)); index++) {
                                                glyph[length++] = privateData[index];
                                                name.Append(((char)(privateData[index])));
                                            }
                                            bool used = IsUsed(name.ToString(), hub.GetPendingChanges());
                                            // Body bytes up to one of the four end markers are
                                            // skipped either way but buffered only for kept
                                            // entries.
                                            for (; (!BinaryHelpers.MatchesAt(privateData, index, glyphEnd1)
                                                        && (!BinaryHelpers.MatchesAt(privateData, index, glyphEnd2)
                                                        && (!BinaryHelpers.MatchesAt(privateData, index, glyphEnd3)
                                                        && !BinaryHelpers.MatchesAt(privateData, index, glyphEnd4)))); index++) {
                                                if (used) {
                                                    glyph[length++] = privateData[index];
                                                }
                                            }
                                            // The three bytes at the end marker stay with a kept
                                            // entry; index steps over them whether the entry is
                                            // kept or not.
                                            if (used) {
                                                glyph[length++] = privateData[index];
                                                glyph[length++] = privateData[(index + 1)];
                                                glyph[length++] = privateData[(index + 2)];
                                            }
                                            index += 3;
                                            for (int k = 0; (k < 2); k++) {
                                                if ((BinaryHelpers.MatchesAt(privateData, index, lineBreak1)
                                                            || BinaryHelpers.MatchesAt(privateData, index, lineBreak2))) {
                                                    if (used) {
                                                        glyph[length++] = privateData[index];
                                                    }
                                                    index++;
                                                }
                                            }
                                            // A dropped entry still had its name bytes put in the
                                            // buffer, but nothing is written, and the next entry
                                            // refills the buffer from length 0.
                                            if (used) {
                                                subsetWriter.Write(glyph, 0, length);
                                            }
                                        }
                                        else {
                                            index++;
                                        }
                                    }
                                }
                                else {
                                    subsetWriter.Write(privateData[index]);
                                }
                            }
                        }
                        // The hub's data is replaced by the filtered bytes before they are run
                        // through the cipher.
                        hub.GetContext().SetData(subset.ToArray());
                        // A fresh cipher is fed every byte in order, starting from the first.
                        StreamCipher3 cipher = new StreamCipher3(StreamCipher3.CipherVariant.Default);
                        byte[] encrypted = new byte[hub.GetContext().GetData().Length];
                        for (int n = 0; (n < hub.GetContext().GetData().Length); n++) {
                            encrypted[n] = cipher.Decrypt(hub.GetContext().GetData()[n]);
                        }
                        // Segment header is 128, 2 and then the body length as four little-endian
                        // bytes; a 1000-byte body gives 232, 3, 0, 0.
                        writer.Write(((byte)(128)));
                        writer.Write(((byte)(2)));
                        writer.Write(((byte)(encrypted.Length)));
                        writer.Write(((byte)((encrypted.Length >> 8))));
                        writer.Write(((byte)((encrypted.Length >> 16))));
                        writer.Write(((byte)((encrypted.Length >> 24))));
                        writer.Write(encrypted);
                        // Skips the original section up to the trailer marker, or up to the last
                        // byte if the marker never appears.
                        for (; (position != (fontData.Length - 1))
                                    && !BinaryHelpers.MatchesAt(fontData, position, trailerMarker); position++) {
                        }
                        // If the two-byte marker sits six bytes back, position moves there so that
                        // the marker and its four length bytes are copied together with the
                        // trailer.
                        if (BinaryHelpers.MatchesAt(fontData, (position - 6), segmentHeader)) {
                            position -= 6;
                        }
                        // Copies the remainder and returns; if the section marker never appears,
                        // the outer loop has already copied every byte unchanged.
                        writer.Write(fontData, position, (fontData.Length - position));
                        return;
                    }
                }
            }
        }
        else {
            // Any source other than a hub gets its font bytes copied without change.
            System.IO.Stream input = Source.Context().GetResources()[0].GetFontFile().GetStream();
            byte[] fontData;
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(input)) {
                fontData = reader.ReadBytes(((int)(input.Length)));
            }
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(Stream)) {
                writer.Write(fontData);
            }
        }
    }
    /// <summary>
    /// Returns true as soon as any key occurs anywhere in name. With no keys every entry is
    /// dropped, and an empty key matches every name. string.IndexOf(string) compares using the
    /// current culture.
    /// </summary>
    private static bool IsUsed(string name, FlaggedStringDictionary names) {
        foreach (string key in names.Keys) {
            if ((name.IndexOf(key) != -1)) {
                bool found = true;
                return found;
            }
        }
        return false;
    }
}
