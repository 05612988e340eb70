/// <summary>
/// Adds rules through five Add overloads, one per rule type.
/// </summary>
internal interface IRuleAdder {
    void Add(gxz rule);
    void Add(qub rule);
    void Add(ypd rule);
    void Add(abjx rule);
    void Add(ult rule);
}
