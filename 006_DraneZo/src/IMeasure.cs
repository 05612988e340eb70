/// <summary>
/// Reports a character code together with its width and advance as floats.
/// </summary>
internal interface IMeasure { float GetWidth(); char GetCode(); float GetAdvance(); }
