/// <summary>
/// Maps a destination name to an ITextMeasurer through one Resolve call.
/// </summary>
internal interface IDestinationResolver
    {
        ITextMeasurer Resolve(string name);
    }
