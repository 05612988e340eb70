/// <summary>
/// User-data map that also exposes a DOM node target and a double array.
/// </summary>
internal interface IModelHolder : IUserDataMap
{
    IDomNode GetTarget();
    double[] GetValues();
}
