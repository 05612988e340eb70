/// <summary>
/// Four int object ids, all zero until set.
/// </summary>
internal struct ObjectIds
{
public int FirstId;
public int SecondId;
public int ThirdId;
public int FourthId;
}
