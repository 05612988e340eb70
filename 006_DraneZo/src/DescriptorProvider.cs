/// <summary>
/// Holds ten descriptor fields and exposes them as named PropertyEntry2 pairs through GetTablesA,
/// while GetTablesB always returns an empty ConfigNode2 array. Enum-typed fields are turned into
/// names by converter helpers before pairing; the coordinate and integer fields are passed as they
/// are.
/// </summary>
internal sealed class DescriptorProvider : IGlyphTables
{
    private Coordinate2 firstCoordinate;

    private Coordinate2 secondCoordinate;

    private Coordinate2 thirdCoordinate;

    private Coordinate2 fourthCoordinate;

    /// <summary>
    /// Both alignments start as Alignment6.Auto, and level and rangeFlag start at their Default
    /// members; the coordinate and integer fields keep their type defaults.
    /// </summary>
    private Alignment6 firstAlignment = Alignment6.Auto;

    private Alignment6 secondAlignment = Alignment6.Auto;

    private LevelFlag level = LevelFlag.Default;

    private IntegerValue7 firstValue;

    private RangeFlag rangeFlag = RangeFlag.Default;

    private IntegerValue7 secondValue;

    public DescriptorProvider()
    {
    }

    public PropertyEntry2[] GetTablesA()
    {
        // Entries are added in field order (four coordinates, two alignments, level, firstValue,
        // rangeFlag, secondValue), each keyed by a string StringDecoder2 returns for a numeric id.
        System.Collections.Generic.List<PropertyEntry2> list = new System.Collections.Generic.List<PropertyEntry2>();
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580663574), this.firstCoordinate));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580663587), this.secondCoordinate));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580663759), this.thirdCoordinate));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580663769), this.fourthCoordinate));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580663780), KindConverter3.ToKindName(this.firstAlignment)));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580663798), KindConverter3.ToKindName(this.secondAlignment)));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580663681), KindNames3.ToName(this.level)));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580663699), this.firstValue));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580663719), KindConverter11.ToKindString(this.rangeFlag)));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580663734), this.secondValue));
        return list.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
