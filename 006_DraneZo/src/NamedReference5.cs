/// <summary>
/// Pairs a name with an owning Evaluator; the constructor sets both, and plain getters and setters
/// read or replace them without checks.
/// </summary>
internal sealed class NamedReference5
{
    private Evaluator owner;

    private string name;

    public NamedReference5(string name, Evaluator owner)
    {
        this.name = name;
        this.owner = owner;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public Evaluator GetOwner()
    {
        return owner;
    }

    public void SetOwner(Evaluator value)
    {
        owner = value;
    }
}
