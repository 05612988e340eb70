/// <summary>
/// Supplies a string through one parameterless getter.
/// </summary>
internal 
    interface ITextProvider {
        string GetText() ;
    }
