/// <summary>
/// Carries one ledger record: two long identifiers, a decimal amount, three text fields and an
/// active flag. Each has a getter that returns the stored value and a setter that overwrites it
/// without checks. Nothing is computed or validated, so null strings, zero identifiers or negative
/// amounts pass through unchanged, and a new instance starts with zeros, nulls and false.
/// </summary>
internal sealed class LedgerEntry
{
    private long firstId;

    private long secondId;

    private decimal amount;

    private string label;

    private string description;

    private string note;

    private bool isActive;

    public long GetFirstId()
    {
        long value = this.firstId;
        return value;
    }

    public void SetFirstId(long value)
    {
        this.firstId = value;
    }

    public long GetSecondId()
    {
        long value = this.secondId;
        return value;
    }

    public void SetSecondId(long value)
    {
        this.secondId = value;
    }

    public decimal GetAmount()
    {
        decimal value = this.amount;
        return value;
    }

    public void SetAmount(decimal value)
    {
        this.amount = value;
    }

    public string GetLabel()
    {
        string str = this.label;
        return str;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }

    public string GetDescription()
    {
        string str = this.description;
        return str;
    }

    public void SetDescription(string value)
    {
        this.description = value;
    }

    public string GetNote()
    {
        string str = this.note;
        return str;
    }

    public void SetNote(string value)
    {
        this.note = value;
    }

    public bool GetIsActive()
    {
        bool value = this.isActive;
        return value;
    }

    public void SetIsActive(bool value)
    {
        this.isActive = value;
    }
}
