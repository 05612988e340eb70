/// <summary>
/// Holds working buffers for a state object, with array sizes taken from a CipherParams instance,
/// and reads a SectionItem from a stream of tagged fields. Frame groups per-frame byte arrays sized
/// from the same parameters. SectionItem.MergeFrom loops over tags from a RecordReader4 until a tag
/// of kind zero ends the record.
/// </summary>
internal sealed class LzmaState
{
    internal byte[] Buffer;
    internal byte[] Pending;
    internal int PendingCount;
    internal byte[] Literals;
    internal int OutputPosition;
    internal byte[] Scratch;
    internal uint[] PrimaryTable;
    internal uint[] SecondaryTable;
    internal LzmaState.Frame[] Frames;

    internal LzmaState(CipherParams parameters)
    {
        this.Scratch = new byte[parameters.ajzx];
        // Buffer's length comes from a static CipherParams member, so it is the same for every
        // instance.
        this.Buffer = new byte[CipherParams.ajyu];
        this.PrimaryTable = new uint[parameters.ajzu];
        this.SecondaryTable = new uint[parameters.ajzu];
        // Only the array is allocated, so every slot starts null; Pending and Literals are also
        // left null.
        this.Frames = new LzmaState.Frame[parameters.ajzt];
    }

    internal sealed class Frame
    {
        internal byte[] Source;
        internal int Mark;
        internal byte[] Lengths;
        internal byte[] Data;
        internal byte[] Codes;
        internal byte[] Symbols;

        internal Frame(CipherParams parameters)
        {
            this.Source = null;
            this.Mark = 0;
            this.Data = new byte[parameters.ajzx];
            this.Codes = new byte[parameters.ajzo];
            this.Lengths = new byte[parameters.ajzq];
            this.Symbols = new byte[parameters.ajzq];
        }
    }
}

internal sealed class SectionItem
{
    internal int Index;
    internal double Scale;
    internal double Extent;
    internal FormatRecord3 Body;

    [FieldFlag]
    private ParseContext Context;

    internal SectionItem(ParseContext context)
    {
        this.Context = context;
    }

    /// <summary>
    /// Kinds 1 to 4 overwrite Index, Scale, Body and Extent, and any other kind is skipped by its
    /// payload, so unrecognised fields do not stop the loop.
    /// </summary>
    internal void MergeFrom(RecordReader4 reader)
    {
        reader.ReadLengthAndPush();
        while (true)
        {
            ParseToken token = reader.ReadTag();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    this.Index = reader.ReadInt32();
                    continue;
                case 2:
                    this.Scale = reader.ReadFloat();
                    continue;
                case 3:
                    // A new FormatRecord3 replaces any earlier Body, so a repeated kind-3 tag
                    // keeps only the last one.
                    this.Body = new FormatRecord3(this.Context);
                    this.Body.ReadFrom(reader);
                    continue;
                case 4:
                    this.Extent = reader.ReadDouble();
                    continue;
            }
            reader.SkipField(token.Payload);
        }
    }
}
