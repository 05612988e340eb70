/// <summary>
/// Stores a name and action in inherited fields; value and reset callbacks do nothing.
/// </summary>
internal sealed class FactoryProduct189 : ResourceBase
{
public FactoryProduct189(string name, ActionBase3 action) {
this.name = name;
this.action = action;
}

public override void OnValue(ActionBase3 action) {
}

public override void OnReset() {
}
}
