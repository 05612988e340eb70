/*
 * Serializes a record made of six BorderSpec2 sections: a tag byte of 24, then each section in a
 * fixed order from first to sixth. Reading checks the tag and rejects any other value with a
 * FormatException before touching the sections. It then lets each section read itself in place.
 * Reading and writing must keep the same order, because sections are read back purely by their
 * position.
 */
using System;
using System.IO;

internal sealed class PipelineRecord : BinaryRecord10
{
    /// <summary>
    /// Each section starts as a fresh instance so ReadContent can fill it in place; a setter given
    /// null makes the next read or write throw.
    /// </summary>
    private BorderSpec2 firstSection = new BorderSpec2();
    private BorderSpec2 secondSection = new BorderSpec2();
    private BorderSpec2 thirdSection = new BorderSpec2();
    private BorderSpec2 fourthSection = new BorderSpec2();
    private BorderSpec2 fifthSection = new BorderSpec2();
    private BorderSpec2 sixthSection = new BorderSpec2();

    internal BorderSpec2 GetFirstSection()
    {
        return firstSection;
    }

    internal void SetFirstSection(BorderSpec2 value)
    {
        firstSection = value;
    }

    internal BorderSpec2 GetSecondSection()
    {
        return secondSection;
    }

    internal void SetSecondSection(BorderSpec2 value)
    {
        secondSection = value;
    }

    internal BorderSpec2 GetThirdSection()
    {
        return thirdSection;
    }

    internal void SetThirdSection(BorderSpec2 value)
    {
        thirdSection = value;
    }

    internal BorderSpec2 GetFourthSection()
    {
        return fourthSection;
    }

    internal void SetFourthSection(BorderSpec2 value)
    {
        fourthSection = value;
    }

    internal BorderSpec2 GetFifthSection()
    {
        return fifthSection;
    }

    internal void SetFifthSection(BorderSpec2 value)
    {
        fifthSection = value;
    }

    internal BorderSpec2 GetSixthSection()
    {
        return sixthSection;
    }

    internal void SetSixthSection(BorderSpec2 value)
    {
        sixthSection = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        if (BinaryHelper.ReadUInt8(reader) != 24)
        {
            throw new FormatException(StringDecoder2.GetString(1579471710));
        }
        this.GetFirstSection().ReadFrom(reader);
        this.GetSecondSection().ReadFrom(reader);
        this.GetThirdSection().ReadFrom(reader);
        this.GetFourthSection().ReadFrom(reader);
        this.GetFifthSection().ReadFrom(reader);
        this.GetSixthSection().ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        // The tag written here is the value that ReadContent demands.
        BinaryHelper.WriteByte(writer, 24);
        this.GetFirstSection().WriteTo(writer);
        this.GetSecondSection().WriteTo(writer);
        this.GetThirdSection().WriteTo(writer);
        this.GetFourthSection().WriteTo(writer);
        this.GetFifthSection().WriteTo(writer);
        this.GetSixthSection().WriteTo(writer);
    }
}
