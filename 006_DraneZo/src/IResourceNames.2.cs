/// <summary>
/// Lists resource names and returns a name table writer.
/// </summary>
internal interface IResourceNames { string[] GetNames(); ITextWriter2 GetNameTable(); }
