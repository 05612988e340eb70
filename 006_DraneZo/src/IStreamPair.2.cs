/// <summary>
/// GetReader returns a PathStyle and GetWriter returns a Command.
/// </summary>
internal interface IStreamPair
{
    PathStyle GetReader();
    Command GetWriter();
}
