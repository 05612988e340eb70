/// <summary>
/// Serializes a FontTable into a three-part byte payload. Tables whose tags are not in the rebuilt
/// list are copied as they are. Glyph data, loca and the esrt and essk tables, when present, are
/// produced anew. HeaderBuilder supplies the glyph bytes and two further buffers. The sfnt output
/// and those two buffers each pass through Codec3.ckob and are packed behind a ten-byte header of
/// offsets.
/// </summary>
internal sealed class PayloadBuilder
{
    /// <summary>
    /// Tags left out of the plain copy loop in Serialize.
    /// </summary>
    private static global::System.Collections.Generic.List<int> rebuiltTags = CreateRebuiltTags();

    private static global::System.Collections.Generic.List<int> CreateRebuiltTags()
    {
        global::System.Collections.Generic.List<int> list = new global::System.Collections.Generic.List<int>();
        list.Add(FontTableTags.esso);
        list.Add(FontTableTags.GlyfTag);
        list.Add(FontTableTags.esrt);
        list.Add(FontTableTags.LocaTag);
        list.Add(FontTableTags.essk);
        list.Add(FontTableTags.HeadTag);
        return list;
    }

    public byte[] Serialize(FontTable targetNode)
    {
        int tag = default(int);
        global::System.Collections.Generic.KeyValuePair<int, TypedElement> entry = default(global::System.Collections.Generic.KeyValuePair<int, TypedElement>);
        SfntTableWriter writer = new SfntTableWriter();
        foreach (global::System.Collections.Generic.KeyValuePair<int, TypedElement> item in targetNode.GetEntryMap())
        {
            entry = item;
            tag = entry.Key;
            if (!rebuiltTags.Contains(tag))
            {
                writer.AddEntry(tag, entry.Value.gamg());
            }
        }
        // The head table is handed to the writer's options instead of being copied. The cast
        // throws InvalidCastException if the entry has another type.
        SectionHeader header = (SectionHeader)targetNode.FindEntry(FontTableTags.HeadTag);
        writer.GetOptions().eebx(header);
        HeaderBuilder headerBuilder = new HeaderBuilder();
        // This same HeaderBuilder supplies the glyph table here and the two extra buffers after
        // Build.
        headerBuilder.fhuk(targetNode);
        writer.AddEntryFromBytes(FontTableTags.GlyfTag, headerBuilder.fhuv());
        writer.AddEntry(FontTableTags.LocaTag, null);
        IndexMapper indexMapper = (IndexMapper)targetNode.FindEntry(FontTableTags.esrt);
        // esrt is re-encoded through DeltaEncoder only when it is present. Because the copy loop
        // skipped it, it is otherwise absent from the output. The same holds for essk below.
        if (indexMapper != null)
        {
            DeltaEncoder deltaEncoder = new DeltaEncoder();
            deltaEncoder.WriteDeltas(indexMapper);
            writer.AddEntryFromBytes(FontTableTags.esrt, deltaEncoder.ToByteArray());
        }
        if ((EntryTable10)targetNode.FindEntry(FontTableTags.essk) != null)
        {
            writer.AddEntry(FontTableTags.essk, new PredictionEncoder().EncodeResiduals(targetNode));
        }
        byte[] modelData = writer.Build();
        byte[] vertexData = headerBuilder.fhuw();
        byte[] normalData = headerBuilder.fhux();
        return Combine(modelData, vertexData, normalData);
    }

    /// <summary>
    /// Writes the low 24 bits big-endian and drops any higher bits. For example, 0x012345 becomes
    /// the bytes 01, 23, 45.
    /// </summary>
    private static void WriteUInt24(byte[] arr, int val, int offset)
    {
        arr[offset] = (byte)(val >> 16);
        arr[offset + 1] = (byte)(val >> 8);
        arr[offset + 2] = (byte)val;
    }

    private static byte[] Combine(byte[] modelBuf, byte[] vertexBuf, byte[] normalBuf)
    {
        // Adds Codec3.ckoc() to the length of the largest raw buffer, measured before ckob runs.
        // For example, buffers of 100, 40 and 70 bytes give ckoc() + 100.
        int len = Codec3.ckoc() + global::System.Math.Max(modelBuf.Length, global::System.Math.Max(vertexBuf.Length, normalBuf.Length));
        byte[] model = Codec3.ckob(modelBuf);
        byte[] vertex = Codec3.ckob(vertexBuf);
        byte[] normal = Codec3.ckob(normalBuf);
        // Layout: byte 0 is 3, bytes 1 to 3 hold len, 4 to 6 the vertex offset, 7 to 9 the normal
        // offset, and the three blocks follow back to back from byte 10. For example, a 50-byte
        // model and a 20-byte vertex block give offsets 60 and 80.
        byte[] result = new byte[10 + model.Length + vertex.Length + normal.Length];
        result[0] = 3;
        WriteUInt24(result, len, 1);
        int vertexOffset = 10 + model.Length;
        int normalOffset = vertexOffset + vertex.Length;
        WriteUInt24(result, vertexOffset, 4);
        WriteUInt24(result, normalOffset, 7);
        global::System.Array.Copy(model, 0, result, 10, model.Length);
        global::System.Array.Copy(vertex, 0, result, vertexOffset, vertex.Length);
        global::System.Array.Copy(normal, 0, result, normalOffset, normal.Length);
        return result;
    }
}
