/// <summary>
/// Mutable record of start, end, row span, column span, priority and label, each with a paired
/// getter and setter.
/// </summary>
internal interface ICounterSet {
    int GetStart();
    void SetStart(int value);
    int GetEnd();
    void SetEnd(int value);
    int GetRowSpan();
    void SetRowSpan(int value);
    int GetColSpan();
    void SetColSpan(int value);
    int GetPriority();
    void SetPriority(int value);
    string GetLabel();
    void SetLabel(string value);
}
