/// <summary>
/// Holds fourteen integer values in a RecordBase subclass. ReadFields first calls
/// __n69e6565107a4d5cb5d8f48d8, then fills the fields in declaration order from repeated
/// ValueReader.__nafa032819d2b93c8e902a074 calls. ToString extends the base text with FirstValue
/// only.
/// </summary>
internal sealed class StateRecord : RecordBase
{
    public int FirstValue;
    public int SecondValue;
    public int ThirdValue;
    public int FourthValue;
    public int FifthValue;
    public int SixthValue;
    public int SeventhValue;
    public int EighthValue;
    public int NinthValue;
    public int TenthValue;
    public int EleventhValue;
    public int TwelfthValue;
    public int ThirteenthValue;
    public int FourteenthValue;

    [System.Runtime.CompilerServices.SpecialName]
    public override string DisplayName()
    {
        // The display name is looked up in ResourceStrings by a fixed integer key rather than
        // written as a literal.
        return ResourceStrings.GetText(-924686932);
    }

    public override void ReadFields()
    {
        // This call runs before any of the fourteen field reads.
        __n69e6565107a4d5cb5d8f48d8();

        // Every read call takes no arguments, so which field gets which value depends only on the
        // order of these assignments.
        FirstValue = ValueReader.__nafa032819d2b93c8e902a074();
        SecondValue = ValueReader.__nafa032819d2b93c8e902a074();
        ThirdValue = ValueReader.__nafa032819d2b93c8e902a074();
        FourthValue = ValueReader.__nafa032819d2b93c8e902a074();
        FifthValue = ValueReader.__nafa032819d2b93c8e902a074();
        SixthValue = ValueReader.__nafa032819d2b93c8e902a074();
        SeventhValue = ValueReader.__nafa032819d2b93c8e902a074();
        EighthValue = ValueReader.__nafa032819d2b93c8e902a074();
        NinthValue = ValueReader.__nafa032819d2b93c8e902a074();
        TenthValue = ValueReader.__nafa032819d2b93c8e902a074();
        EleventhValue = ValueReader.__nafa032819d2b93c8e902a074();
        TwelfthValue = ValueReader.__nafa032819d2b93c8e902a074();
        ThirteenthValue = ValueReader.__nafa032819d2b93c8e902a074();
        FourteenthValue = ValueReader.__nafa032819d2b93c8e902a074();
    }

    public override string ToString()
    {
        // Only FirstValue is added, after a resource string; the other thirteen fields never
        // appear in the text.
        string text = base.ToString() + ResourceStrings.GetText(-924352440) + FirstValue.ToString();
        return text;
    }
}
