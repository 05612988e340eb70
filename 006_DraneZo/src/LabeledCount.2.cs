/// <summary>
/// Keeps a label and a count fixed at construction; the base gets the constants 8 and 6.
/// </summary>
internal sealed class LabeledCount : NameBase3
{
private readonly string label;
private int count;

public LabeledCount(string label, int count) : base(8, 6) {
this.label = label;
this.count = count;
}

public int GetCount() {
return count;
}

public string GetLabel() {
return label;
}
}
