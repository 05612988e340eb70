/// <summary>
/// Turns raw content into a formatted string, with a flag for condensed mode.
/// </summary>
internal interface ITextFormatter{string FormatText(string rawContent,bool condensedMode);}
