/// <summary>
/// Five independent integer counters, named A to E, plus a name, each with its own getter and
/// setter.
/// </summary>
internal interface IStyleCounters
{
    int GetA();
    void SetA(int value);
    int GetB();
    void SetB(int value);
    int GetC();
    void SetC(int value);
    int GetD();
    void SetD(int value);
    int GetE();
    void SetE(int value);
    string GetName();
    void SetName(string name);
}
