/// <summary>
/// A plain mutable record with getter and setter pairs for a start and finish long, a decimal
/// price, code, label and description strings, and an active flag. Setters store values as given
/// without checks, so nothing ties start to finish or bounds the price. Fields begin at their
/// defaults: 0, null and false.
/// </summary>
internal sealed class Ledger
{
    private long start;
    private long finish;
    private decimal price;
    private string code;
    private string label;
    private string description;
    private bool isActive;

    public Ledger()
    {
    }

    public long GetStart()
    {
        return this.start;
    }

    public void SetStart(long value)
    {
        this.start = value;
    }

    public long GetFinish()
    {
        return this.finish;
    }

    public void SetFinish(long value)
    {
        this.finish = value;
    }

    public decimal GetPrice()
    {
        return this.price;
    }

    public void SetPrice(decimal value)
    {
        this.price = value;
    }

    public string GetCode()
    {
        return this.code;
    }

    public void SetCode(string value)
    {
        this.code = value;
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }

    public string GetDescription()
    {
        return this.description;
    }

    public void SetDescription(string value)
    {
        this.description = value;
    }

    public bool GetIsActive()
    {
        return this.isActive;
    }

    public void SetIsActive(bool value)
    {
        this.isActive = value;
    }
}
