/// <summary>
/// Two-way map between uint codes and int values; Map accepts an int, uint, char or long value, and
/// GetValues returns the uint codes for one int value.
/// </summary>
internal interface IIntegerMapper : IUintSet {
    int ToInt(uint code);
    uint ToUInt(int value);
    System.Collections.Generic.List<uint> GetValues(int value);
    void Map(uint code, int value);
    void Map(uint code, uint value);
    void Map(uint code, char value);
    void Map(uint code, long value);
}
