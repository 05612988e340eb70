/// <summary>
/// Turns a DataStream into a FontProgram.
/// </summary>
internal interface IVisitor5
{
    FontProgram Visit(DataStream stream);
}
