/// <summary>
/// Transforms one ProcessItem into a ProcessItem result.
/// </summary>
internal interface IProcessor
{
    ProcessItem Process(ProcessItem item);
}
