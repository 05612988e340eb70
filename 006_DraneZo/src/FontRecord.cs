/// <summary>
/// Holds a name, a signature string and an integer type, all set by the constructor. GetName,
/// GetLabel and GetSize return them in that order. Because the class is sealed, the protected
/// setters are reachable only from inside the class itself.
/// </summary>
internal sealed class FontRecord
{
    private string operatorName;
    private string operatorSignature;
    private int operatorType;
    public FontRecord(string opName, string opSignature, int opType)
    {
        this.operatorName = opName;
        this.operatorSignature = opSignature;
        this.operatorType = opType;
    }

    public string GetName()
    {
        return operatorName;
    }

    protected void SetName(string value)
    {
        this.operatorName = value;
    }

    public string GetLabel()
    {
        return operatorSignature;
    }

    protected void SetLabel(string value)
    {
        this.operatorSignature = value;
    }

    public int GetSize()
    {
        return operatorType;
    }

    protected void SetSize(int value)
    {
        this.operatorType = value;
    }
}
