/// <summary>
/// Maps int values through seven separate single-value methods and a two-argument MapPair.
/// GetPairMap exposes a nested int-to-int dictionary keyed by an outer int, and the mapper also
/// reports names, a tag and an hxz map.
/// </summary>
internal interface IIntMapper {
    string GetName();
    string GetDisplayName();
    System.Collections.Generic.List<string> GetNames();
    string GetTag();
    hxz GetMap();
    int MapFirst(int value);
    int MapSecond(int value);
    int MapThird(int value);
    int MapFourth(int value);
    int MapFifth(int value);
    int MapSixth(int value);
    int MapSeventh(int value);
    int MapPair(int first, int second);
    int[] GetMappedValues();
    bool IsMapped();
    System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetPairMap();
}
