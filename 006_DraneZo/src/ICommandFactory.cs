/// <summary>
/// Builds a Command2 from a source object and CommandArgs through a single Create method.
/// </summary>
internal interface ICommandFactory
{
    Command2 Create(object source, CommandArgs args);
}
