/// <summary>
/// Two-way lookup between uint codes and integer units, built on an object id pool. Lookups return
/// text, all units, the first unit, and codes for a unit or a unit list; Add4 through Add9 take
/// units as an int array, list, long, char, uint or int, and Set takes an int or a list.
/// </summary>
internal interface IUintConverter : IObjectIdPool {
    string GetText(uint code);
    System.Collections.Generic.List<int> GetUnits(uint code);
    int GetFirstUnit(uint code);
    uint GetCode(System.Collections.Generic.List<int> units);
    uint GetCodeForUnit(int unit);
    System.Collections.Generic.List<uint> GetCodes(System.Collections.Generic.List<int> units);
    System.Collections.Generic.List<uint> GetCodes(int unit);
    void Add9(uint code, int unit);
    void Add8(uint code, uint unit);
    void Add7(uint code, char unit);
    void Add6(uint code, long unit);
    void Add5(uint code, System.Collections.Generic.List<int> units);
    void Add4(uint code, int[] units);
    void Set(uint code, int unit);
    void Set(uint code, System.Collections.Generic.List<int> units);
}
