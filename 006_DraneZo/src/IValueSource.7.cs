/// <summary>
/// Each Read call yields one value of the type its name gives.
/// </summary>
internal interface IValueSource
{
    int ReadInt();
    double ReadDouble();
    float ReadFloat();
    string ReadString();
}
