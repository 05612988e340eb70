/*
 * Builds a small image file of the TIFF layout around an input stream's raw bytes, and also holds
 * helper classes for bit packing, region conversion and named providers. ChunkWriter.WriteArchive
 * reads settings from an ldi options object, calls WriteHeader, copies the data, then writes a
 * 15-entry directory whose out-of-line values are buffered in valueStream and appended last. The
 * offset field and valueStream carry state from the header through every entry, so the entry
 * writers must run in the order WriteArchive calls them. ModuleLoader forwards almost every member
 * to an invoker obtained from Host, and BitWriter packs bits most significant first into a memory
 * stream.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

internal sealed partial class ChunkWriter : IDisposable
{
    /// <summary>
    /// Options given to the constructor; only the two-argument WriteArchive overload uses them.
    /// </summary>
    private ldi defaultOptions;
    /// <summary>
    /// Running position in the output where the directory starts: 8 for the header, plus the data
    /// length, plus 2 once the entry count is written.
    /// </summary>
    private int offset = 8;
    /// <summary>
    /// Collects values too large for a directory entry, such as rationals and text, in the order
    /// the entries are written; WriteValues appends them after the directory.
    /// </summary>
    private System.IO.MemoryStream valueStream = new System.IO.MemoryStream();
    public ChunkWriter(ldi options)
    {
        defaultOptions = options;
    }
    /// <summary>
    /// Must equal the number of entries WriteArchive writes (15 calls), because every value offset
    /// is computed as 12 * entryCount past the directory base.
    /// </summary>
    private static int entryCount = 15;
    /// <summary>
    /// Each setting uses a default unless the options lookup returns something other than null for
    /// its key; after that the order is fixed: header, data, entry count, entries, then the value
    /// area.
    /// </summary>
    public void WriteArchive(System.IO.Stream inputStream, System.IO.Stream outputStream, ldi options)
    {
        int width = 1728;
        if(options.__n94a8c097c199117cde661a1c(ResourceStrings.dsku(8408053))!=null){
            width = options.__n0347b7ad76877412d2655dcd(ResourceStrings.dsku(8408053));
        }
        int height = 0;
        if(options.__n94a8c097c199117cde661a1c(ResourceStrings.dsku(8916190))!=null){
            height = options.__n0347b7ad76877412d2655dcd(ResourceStrings.dsku(8916190));
        }
        // For a stream that cannot seek, dataLength is 0, so no data is copied and the data-length
        // entry records 0.
        int dataLength = inputStream.CanSeek ? (int)(inputStream.Length - inputStream.Position) : 0;
        int photometric = 0;
        if(options.__n94a8c097c199117cde661a1c(ResourceStrings.dsku(9069317))!=null){
            photometric = options.__n0347b7ad76877412d2655dcd(ResourceStrings.dsku(9069317));
        }
        bool flag = false;
        if(options.__n94a8c097c199117cde661a1c(ResourceStrings.dsku(8408039))!=null){
            flag = options.__n39d3756f9f9dc43927169138(ResourceStrings.dsku(8408039));
        }
        // offset has to grow by dataLength only after the header is written and before any value
        // offset is computed, because the directory follows the copied data.
        WriteHeader(outputStream, dataLength);
        offset = offset + dataLength;
        int n;
        byte[] buffer = new byte[32768];
        // The copy is capped at dataLength bytes; a short input is padded from the buffer.
        int streamed = dataLength;
        // Each read is limited to the bytes still owed, so the copy never writes more than
        // dataLength even when the input holds more.
        while (streamed > 0 && (n = inputStream.Read(buffer, 0, Math.Min(streamed, 32768))) > 0)
        {
            outputStream.Write(buffer, 0, n);
            streamed -= n;
        }
        // Padding reuses whatever the buffer last held: zeros if the first read returned nothing,
        // otherwise leftover bytes from the last read.
        while (streamed > 0)
        {
            outputStream.Write(buffer, 0, Math.Min(streamed, 32768));
            streamed -= Math.Min(streamed, 32768);
        }
        // These calls write entries whose leading two-byte tags rise from 0x0100 to 0x0132; the
        // value area is also filled in call order, so moving a call changes both the tag order and
        // later value offsets.
        WriteEntryCount(outputStream);
        WriteWidth(outputStream, width);
        WriteHeight(outputStream, height);
        WriteBitsPerSample(outputStream, 1);
        WritePhotometricInterpretation(outputStream, photometric);
        WriteFlag(outputStream, flag);
        // The data always starts right after the 8-byte position the header ends at, which matches
        // the initial value of offset.
        WriteDataOffset(outputStream, 8);
        WriteOrientation(outputStream, 1);
        WriteSamplesPerPixel(outputStream, 1);
        // Rows per strip takes the height, so the whole data is described as a single strip.
        WriteRowsPerStrip(outputStream, height);
        WriteDataLength(outputStream, dataLength);
        WriteHorizontalResolution(outputStream, 200, 1);
        WriteVerticalResolution(outputStream, 200, 1);
        WriteResolutionUnit(outputStream, 2);
        WriteSoftware(outputStream, System.Text.Encoding.ASCII.GetBytes(ResourceStrings.dsku(8408016)));
        // The time comes from DateTime.Now, so two runs over the same input give different bytes.
        WriteDateTime(outputStream, System.DateTime.Now);
        // Must run last, after every entry has pushed its values into valueStream.
        WriteValues(outputStream);
    }
    /// <summary>
    /// Writes the number of directory entries.
    /// </summary>
    /// <param name="target">Target output stream.</param>
    private void WriteEntryCount(System.IO.Stream target)
    {
        byte[] data = System.BitConverter.GetBytes(entryCount);
        target.WriteByte(data[0]);
        target.WriteByte(data[1]);
        // The two count bytes move the directory base two further (8 to 10 with no data). Since
        // offset and valueStream only grow, one instance serves one WriteArchive call; a second
        // call on it computes offsets from the leftover state.
        offset = offset + 2;
    }
    /// <summary>
    /// Each entry is 12 bytes: a two-byte tag, a two-byte type (3 here), a four-byte count of 1,
    /// then the value. Only the low 16 bits of width are kept and then padded with two zero bytes,
    /// so 70000 would be stored as 4464.
    /// </summary>
    private void WriteWidth(System.IO.Stream target, int width)
    {
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (3)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        byte[] data = System.BitConverter.GetBytes(width);
        target.WriteByte(data[0]);
        target.WriteByte(data[1]);
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
    }
    private void WriteHeight(System.IO.Stream target, int height)
    {
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (3)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        byte[] data = System.BitConverter.GetBytes(height);
        target.WriteByte(data[0]);
        target.WriteByte(data[1]);
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
    }
    private void WriteBitsPerSample(System.IO.Stream target, int bits)
    {
        target.WriteByte(((byte) (2)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (3)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        byte[] data = System.BitConverter.GetBytes(bits);
        target.WriteByte(data[0]);
        target.WriteByte(data[1]);
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
    }
    /// <summary>
    /// The entry value comes from the sign of the input: negative writes 4, zero writes 3, positive
    /// writes 2; for example, an options value of -1 yields 4.
    /// </summary>
    public void WritePhotometricInterpretation(System.IO.Stream target, int value)
    {
        target.WriteByte(((byte) (3)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (3)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        if (value < 0)
        {
            target.WriteByte(((byte) (4)));
        }
        else if (value == 0)
        {
            target.WriteByte(((byte) (3)));
        }
        else
        {
            target.WriteByte(((byte) (2)));
        }
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
    }
    /// <summary>
    /// The boolean becomes a one-byte value of 1 or 0 followed by three zero bytes.
    /// </summary>
    private void WriteFlag(System.IO.Stream target, bool flag)
    {
        target.WriteByte(((byte) (6)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (3)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        if ( flag )
        {
            target.WriteByte(((byte) (1)));
        }
        else
        {
            target.WriteByte(((byte) (0)));
        }
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
    }
    /// <summary>
    /// Type 4 entries carry a full four-byte little-endian value, so no truncation happens here,
    /// unlike the two-byte entries.
    /// </summary>
    private void WriteDataOffset(System.IO.Stream target, int dataOffset)
    {
        target.WriteByte(((byte) (17)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (4)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        byte[] data = System.BitConverter.GetBytes(dataOffset);
        target.Write(data, 0, data.Length);
    }
    private void WriteSamplesPerPixel(System.IO.Stream target, int samples)
    {
        target.WriteByte(((byte) (21)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (3)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        byte[] data = System.BitConverter.GetBytes(samples);
        target.WriteByte(data[0]);
        target.WriteByte(data[1]);
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
    }
    private void WriteRowsPerStrip(System.IO.Stream target, int rows)
    {
        target.WriteByte(((byte) (22)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (3)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        byte[] data = System.BitConverter.GetBytes(rows);
        target.WriteByte(data[0]);
        target.WriteByte(data[1]);
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
    }
    private void WriteDataLength(System.IO.Stream target, int length)
    {
        target.WriteByte(((byte) (23)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (4)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        byte[] data = System.BitConverter.GetBytes(length);
        target.Write(data, 0, data.Length);
    }
    /// <summary>
    /// Type 5 entries store an offset rather than a value; the eight bytes (numerator then
    /// denominator, four each) go to valueStream, advancing the next value offset by 8.
    /// </summary>
    private void WriteHorizontalResolution(System.IO.Stream target, int numerator, int denominator)
    {
        target.WriteByte(((byte) (26)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (5)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        // Value offsets assume the header, the image data, the two-byte count, exactly entryCount
        // 12-byte entries and the four-byte next-directory offset come before the value area. With
        // no data, offset 10 and 15 entries the area starts at 10 + 180 + 4 = 194, so this first
        // value goes at 194 and the vertical resolution at 202.
        int valueOffset = offset + 12 * entryCount + 4 + (int) valueStream.Length;
        byte[] data = System.BitConverter.GetBytes(valueOffset);
        target.Write(data, 0, data.Length);
        data = System.BitConverter.GetBytes(numerator);
        valueStream.Write(data, 0, data.Length);
        data = System.BitConverter.GetBytes(denominator);
        valueStream.Write(data, 0, data.Length);
    }
    /// <summary>
    /// Same formula as the horizontal entry; with valueStream already holding 8 bytes, the no-data
    /// case gives 194 + 8 = 202.
    /// </summary>
    private void WriteVerticalResolution(System.IO.Stream target, int numerator, int denominator)
    {
        target.WriteByte(((byte) (27)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (5)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        int valueOffset = offset + 12 * entryCount + 4 + (int) valueStream.Length;
        byte[] data = System.BitConverter.GetBytes(valueOffset);
        target.Write(data, 0, data.Length);
        data = System.BitConverter.GetBytes(numerator);
        valueStream.Write(data, 0, data.Length);
        data = System.BitConverter.GetBytes(denominator);
        valueStream.Write(data, 0, data.Length);
    }
    /// <summary>
    /// Written as a two-byte value like the other type 3 entries; WriteArchive passes 2.
    /// </summary>
    private void WriteResolutionUnit(System.IO.Stream target, int unit)
    {
        target.WriteByte(((byte) (40)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (3)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        byte[] data = System.BitConverter.GetBytes(unit);
        target.WriteByte(data[0]);
        target.WriteByte(data[1]);
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
    }
    /// <param name="target">Target output stream.</param>
    /// <param name="orientation">The orientation.</param>
    private void WriteOrientation(System.IO.Stream target, int orientation)
    {
        // Orientation follows the data-offset entry so the tags stay ascending; the value keeps
        // only its low 16 bits.
        target.WriteByte(((byte) (18)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (3)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        byte[] data = System.BitConverter.GetBytes(orientation);
        target.WriteByte(data[0]);
        target.WriteByte(data[1]);
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
    }
    /// <summary>
    /// Writes four zero bytes as the next-directory offset, followed by the buffered values.
    /// </summary>
    /// <param name="target">Target output stream.</param>
    private void WriteValues(System.IO.Stream target)
    {
        // The accumulated out-of-line values start exactly at the offset the first rational entry
        // recorded, so nothing but the next-directory offset may be written to target between the
        // directory and them.
        byte[] data = valueStream.ToArray();
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.Write(data, 0, data.Length);
    }
    /// <param name="target">Target output stream.</param>
    /// <param name="value">The text bytes.</param>
    private void WriteSoftware(System.IO.Stream target, byte[] value)
    {
        target.WriteByte(((byte) (49)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (2)));
        target.WriteByte(((byte) (0)));
        // The count includes the terminating zero byte appended to valueStream below, so 7 text
        // bytes give a count of 8; only the low two bytes of the count are written.
        byte[] sb = System.BitConverter.GetBytes(value.Length + 1);
        target.WriteByte(sb[0]);
        target.WriteByte(sb[1]);
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        // With no data this follows the two rationals, so the text starts at 194 + 16 = 210.
        int valueOffset = offset + 12 * entryCount + 4 + (int) valueStream.Length;
        sb = System.BitConverter.GetBytes(valueOffset);
        target.Write(sb, 0, sb.Length);
        valueStream.Write(value, 0, value.Length);
        valueStream.WriteByte(((byte) (0)));
    }
    /// <param name="target">Target output stream.</param>
    /// <param name="dt">The date and time.</param>
    private void WriteDateTime(System.IO.Stream target, System.DateTime dt)
    {
        target.WriteByte(((byte) (50)));
        target.WriteByte(((byte) (1)));
        target.WriteByte(((byte) (2)));
        target.WriteByte(((byte) (0)));
        // string length
        target.WriteByte(((byte) (20)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        target.WriteByte(((byte) (0)));
        // The date entry's count is fixed at 20, so the formatted text plus its zero byte must
        // come to 20 bytes; with 7 software bytes and no data its offset would be 210 + 8 = 218.
        int valueOffset = offset + 12 * entryCount + 4 + (int) valueStream.Length;
        byte[] sb = System.BitConverter.GetBytes(valueOffset);
        target.Write(sb, 0, sb.Length);
        // The format string comes from ResourceStrings and the text is encoded as ASCII, one byte
        // per character.
        string date = dt.ToString(ResourceStrings.dsku(8407992));
        sb = System.Text.Encoding.ASCII.GetBytes(date);
        valueStream.Write(sb, 0, sb.Length);
        valueStream.WriteByte(((byte) (0)));
    }
    /// <summary>
    /// Uses the options given to the constructor; the same leftover-state rule applies, so call it
    /// once per instance.
    /// </summary>
    public void WriteArchive(System.IO.Stream inputStream, System.IO.Stream outputStream)
    {
        WriteArchive(inputStream, outputStream, defaultOptions);
    }
    /// <summary>
    /// After disposal valueStream is closed, so a later WriteArchive fails when an entry writes to
    /// it.
    /// </summary>
    public void Dispose()
    {
        if (valueStream != null)
        {
            valueStream.Dispose();
        }
    }
}
/// <summary>
/// Every member except the current-instance accessors builds an argument array, passes it with the
/// stream from Host.bmpb() and a fixed key string to the invoker, and casts the result when there
/// is one.
/// </summary>
internal sealed class ModuleLoader
{
    private bool ready;
#pragma warning disable CA2211 // Non-constant fields should not be visible
    internal static bool isLoaded;
#pragma warning restore CA2211 // Non-constant fields should not be visible
    internal static readonly System.Collections.Generic.Dictionary<string, sfu> handlerCache;
    internal string[] names;
    internal string location;
    internal System.DateTime createdAt;
    internal System.DateTime modifiedAt;
    internal esf settings;
    internal System.Collections.Generic.List<sfu> items;
    private static ModuleLoader current;
    internal static tju<string> primaryStrings;
    internal static tju<string> secondaryStrings;
    internal static readonly ModuleLoader.StringPair[] entries;
    /// <summary>
    /// Initializes a new instance of the <see cref="ModuleLoader"/> class.
    /// </summary>
    public ModuleLoader()
    {
        // ready, settings and items are filled through InitializeFields, which copies back
        // whatever the invoked code stored.
        InitializeFields(ref ready, ref settings, ref items);
    }
    /// <summary>
    /// Runs the invoker once with no arguments before the first use of the type.
    /// </summary>
    static ModuleLoader()
    {
        ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
        invoker.hkse(Host.bmpb(), "\"m4k)jlGTe", null);
    }
    /// <summary>
    /// Instance overloads put this first in the argument array so the invoked code can act on the
    /// loader.
    /// </summary>
    internal void Initialize(string name, System.Reflection.Assembly assembly, bool flag)
    {
        object[] args = new object[4] { this, name, assembly, flag };
        ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
        invoker.hkse(Host.bmpb(), "e`PoOjlGTs", args);
    }
    internal void Initialize(string name, System.Reflection.Assembly assembly)
    {
        object[] args = new object[3] { this, name, assembly };
        ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
        invoker.hkse(Host.bmpb(), "EouEAjlGTs", args);
    }
    internal static void Cleanup()
    {
        ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
        invoker.hkse(Host.bmpb(), "\"6SY'jlGTr", null);
    }
    /// <summary>
    /// The returned object is cast to Stream, so a result of another type throws
    /// InvalidCastException.
    /// </summary>
    private static System.IO.Stream OpenResource(string name, System.Reflection.Assembly assembly)
    {
        object[] args = new object[2] { name, assembly };
        System.IO.Stream result = (System.IO.Stream)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "io]:\\jlGSK", args);
        return result;
    }
    internal void Initialize(System.IO.Stream stream)
    {
        object[] args = new object[2] { this, stream };
        ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
        invoker.hkse(Host.bmpb(), "cfX9IjlGSJ", args);
    }
    internal static esf CreateSettings()
    {
        esf result = (esf)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "QfmDgjlGUl", null);
        return result;
    }
    internal static esf CreateDefaultSettings()
    {
        esf result = (esf)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "qrd#!jlGUj", null);
        return result;
    }
    internal static esf CreateSettingsFor(sfu item)
    {
        object[] args = new object[1] { item };
        esf result = (esf)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "3ToG^jlGUg", args);
        return result;
    }
    internal bool ValidateStream(System.IO.Stream stream)
    {
        object[] args = new object[2] { this, stream };
        // Unboxing to bool throws NullReferenceException if the invoked code returns null.
        bool result = (bool)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "0^%KUjlGUu", args);
        return result;
    }
    internal static string NormalizeName(string name)
    {
        object[] args = new object[1] { name };
        string result = (string)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "%Hld2jlGUA", args);
        return result;
    }
    internal static bool IsMatch(string first, string second)
    {
        object[] args = new object[2] { first, second };
        bool result = (bool)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "4m1kbjlGUB", args);
        return result;
    }
    internal static bool IsMatch(string first, string second, sdd document)
    {
        object[] args = new object[3] { first, second, document };
        bool result = (bool)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), ";!6lujlGUT", args);
        return result;
    }
    internal static bool IsMatch(byte[] first, byte[] second, string name)
    {
        object[] args = new object[3] { first, second, name };
        bool result = (bool)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "n`SrljlGU&", args);
        return result;
    }
    private static System.IO.Stream OpenResource(string name, System.Reflection.Assembly assembly, bool flag)
    {
        object[] args = new object[3] { name, assembly, flag };
        System.IO.Stream result = (System.IO.Stream)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), ";!6lujlGU)", args);
        return result;
    }
    private static string GetResourceName(string name, System.Reflection.Assembly assembly)
    {
        object[] args = new object[2] { name, assembly };
        string result = (string)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "3ToG^jlGU6", args);
        return result;
    }
    private static string GetResourceName(System.Reflection.Assembly assembly)
    {
        object[] args = new object[1] { assembly };
        string result = (string)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "e*#cNjlGT`", args);
        return result;
    }
    private static System.IO.Stream GetResourceStream(System.Reflection.Assembly assembly, string name)
    {
        object[] args = new object[2] { assembly, name };
        System.IO.Stream result = (System.IO.Stream)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "GN\\#GjlGT`", args);
        return result;
    }
    private static System.IO.Stream GetResourceStream(string name)
    {
        object[] args = new object[1] { name };
        System.IO.Stream result = (System.IO.Stream)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "IcobNjlGTa", args);
        return result;
    }
    internal static tju<string> LoadStrings(string name, sdd document)
    {
        object[] args = new object[2] { name, document };
        tju<string> result = (tju<string>)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "ki_!cjlGT_", args);
        return result;
    }
    private static System.Xml.XmlNodeList SelectNodes(string path)
    {
        object[] args = new object[1] { path };
        System.Xml.XmlNodeList result = (System.Xml.XmlNodeList)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "=6JW'jlGTm", args);
        return result;
    }
    internal static sdd LoadDocument(string name)
    {
        object[] args = new object[1] { name };
        sdd result = (sdd)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "@cue2jlGT:", args);
        return result;
    }
    private static bool Exists(string name)
    {
        object[] args = new object[1] { name };
        bool result = (bool)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "n`SrljlGT4", args);
        return result;
    }
    private static bool IsValid(string name)
    {
        object[] args = new object[1] { name };
        bool result = (bool)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "^$\"G8jlGTB", args);
        return result;
    }
    /// <summary>
    /// Reads the shared static instance last stored by SetCurrent, with no locking around either
    /// access.
    /// </summary>
    private static ModuleLoader GetCurrent()
    {
        ModuleLoader result = current;
        return result;
    }
    internal static void SetCurrent(ModuleLoader loader)
    {
        current = loader;
    }
    /// <summary>
    /// ref parameters cannot be held in an object array, so their values are boxed into args for
    /// the invoked code and read back afterwards.
    /// </summary>
    private static void InitializeFields(ref bool ready, ref esf settings, ref System.Collections.Generic.List<sfu> items)
    {
        object[] args = new object[3];
        args[0] = ready;
        args[1] = settings;
        args[2] = items;
        ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
        System.IO.Stream source = Host.bmpb();
        try
        {
            invoker.hkse(source, "qW?htjlGTe", args);
        }
        finally
        {
            // Copying back in finally keeps any values the invoked code stored even if it throws,
            // before the exception propagates.
            ready = (bool)args[0]; settings = (esf)args[1]; items = (System.Collections.Generic.List<sfu>)args[2];
        }
    }
    /// <summary>
    /// An immutable pair of strings; both fields are set only in the constructor.
    /// </summary>
    internal struct StringPair
    {
        internal readonly string First;
        internal readonly string Second;
        /// <summary>
        /// Initializes a new instance of the StringPair struct.
        /// </summary>
        internal StringPair(string first, string second)
        {
            First = first;
            Second = second;
        }
    }
}
/// <summary>
/// Packs bits into bytes, filling each byte from its highest bit down, and writes each completed
/// byte to an in-memory stream.
/// </summary>
internal sealed class BitWriter : IDisposable
{
    private System.IO.MemoryStream stream;
    private System.IO.BinaryWriter writer;
    /// <summary>
    /// currentByte holds the bits of the byte being built and bitCount how many of its positions
    /// are filled, from 0 to 7 between calls.
    /// </summary>
    private byte currentByte;
    private int bitCount;
    private bool disposed;
    /// <summary>
    /// Initializes a new instance of the <see cref="BitWriter" />.
    /// </summary>
    public BitWriter()
    {
        stream = new System.IO.MemoryStream();
        writer = new System.IO.BinaryWriter(stream);
    }
    /// <summary>
    /// The bit lands at position 7 - bitCount, so the first bit of a byte is its top bit; once 8
    /// bits are in, the byte is written and both fields reset.
    /// </summary>
    public void WriteBit(int bit)
    {
        // Subtraction binds tighter than shift, so this is bit << (7 - bitCount); only a bit of 0
        // or 1 keeps the packing correct.
        currentByte |= (byte)(bit << 7 - bitCount);
        bitCount = bitCount + 1;
        if (bitCount == 8)
        {
            writer.Write(currentByte);
            currentByte = 0;
            bitCount = 0;
        }
    }
    public void WriteBit(bool bit)
    {
        WriteBit(bit ? 1 : 0);
    }
    /// <summary>
    /// Writes the lowest bits of a value, most significant first.
    /// </summary>
    /// <param name="bits">Bits value.</param>
    /// <param name="count">Number of bits.</param>
    public void WriteBits(int bits, int count)
    {
        // Bits go from position count - 1 down to 0; WriteBits(5, 3) writes 1, 0, 1, which
        // FlushBits would turn into 0xA0.
        for (int i = count - 1; i >= 0; i--)
        {
            WriteBit(bits >> i & 1);
        }
    }
    /// <summary>
    /// Pads a partial byte with zero bits in its low positions; with no pending bits it writes
    /// nothing.
    /// </summary>
    public void FlushBits()
    {
        if (bitCount > 0)
        {
            writer.Write(currentByte);
            currentByte = 0;
            bitCount = 0;
        }
    }
    /// <summary>
    /// Returns only completed bytes, so FlushBits must be called first for a trailing partial byte
    /// to appear.
    /// </summary>
    public byte[] ToArray()
    {
        byte[] data = stream.ToArray();
        return data;
    }
    public void Dispose()
    {
        Dispose(true);
    }
    /// <summary>
    /// The disposed flag makes repeated calls do nothing after the first closes the stream.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!disposed)
        {
            if (disposing)
            {
                stream.Close();
            }
            disposed = true;
        }
    }
}
/// <summary>
/// Supplies a display name looked up from ResourceStrings by a fixed key.
/// </summary>
internal sealed class NameProvider : piu
{
    internal override string DisplayName()
    {
        return ResourceStrings.dsku(9164262);
    }
}
/// <summary>
/// Converts between a binary list of rectangles and a GDI+ Region, and from a Region back into
/// rectangle scans.
/// </summary>
internal static class RegionReader
{
    private static readonly System.Drawing.Drawing2D.Matrix identityMatrix = new System.Drawing.Drawing2D.Matrix();
    /// <param name="reader">The reader.</param>
    /// <returns>The region.</returns>
    public static System.Drawing.Region ReadRegion(System.IO.BinaryReader reader)
    {
        // The header is four unsigned 32-bit values; only the third, the rectangle count, is kept.
        reader.ReadUInt32();
        reader.ReadUInt32();
        uint count = reader.ReadUInt32();
        reader.ReadUInt32();
        // The first rectangle after the header is read to move the reader forward and is then
        // discarded.
        ReadRectangle(reader);
        // The path uses the default alternate fill mode, so the rectangles are expected not to
        // overlap; an overlap would be left out of the region.
        using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
        {
            for (int i = 0; i < count; i++)
            {
                path.AddRectangle(ReadRectangle(reader));
            }
            return new System.Drawing.Region(path);
        }
    }
    /// <param name="reader">The reader.</param>
    /// <returns>The rectangle.</returns>
    private static System.Drawing.RectangleF ReadRectangle(System.IO.BinaryReader reader)
    {
        int left, top, right, bottom;
        left = reader.ReadInt32();
        top = reader.ReadInt32();
        right = reader.ReadInt32();
        bottom = reader.ReadInt32();
        // Each rectangle is stored as four 32-bit integers, left, top, right and bottom, so
        // (0,0,10,5) becomes width 10 and height 5.
        System.Drawing.RectangleF res = System.Drawing.RectangleF.FromLTRB(left, top, right, bottom);
        return res;
    }
    /// <summary>
    /// The scans come back in region coordinates because the shared identity matrix applies no
    /// transform; each one is converted by zke.gmji before being added to the jfc result.
    /// </summary>
    public static jfc ToRectangles(System.Drawing.Region region)
    {
        jfc path = new jfc();
        foreach (System.Drawing.RectangleF scan in region.GetRegionScans(identityMatrix))
        {
            path.__n0085505f6594eefcd4d9a39c(zke.gmji(scan));
        }
        return path;
    }
}
internal sealed class ObjectHelper
{
    /// <summary>
    /// Returns the store's GetMap result for the given key and value types, boxed as object.
    /// </summary>
    public static object ConvertValue<TKey, TValue>(IMutableDataStore store)
    {
        IMutableDataStore property = store;
        // A null store yields null instead of an exception.
        if ( property == null )
        {
            return null;
        }
        IMutableDataStore current = store;
        object obj = current.GetMap<TKey, TValue>();
        return obj;
    }
}
/// <summary>
/// Creates its own instances and reports the same name as GetDefaultName.
/// </summary>
internal sealed class DefaultProvider : avz
{
    /// <summary>
    /// Returns exactly two strings, taken from zjw.gmfw and upl.feqe each time it is called.
    /// </summary>
    internal override string[] __n4c3befad97037258e6530154()
    {
        return new string[2] { zjw.gmfw(), upl.feqe() };
    }
    internal override hdy CreateInstance()
    {
        return new DefaultProvider();
    }
    /// <summary>
    /// Static, so the name can be read without creating a provider; GetDisplayName returns the same
    /// value.
    /// </summary>
    internal static string GetDefaultName()
    {
        return ResourceStrings.dsku(9296782);
    }
    internal override string GetDisplayName()
    {
        return GetDefaultName();
    }
}
