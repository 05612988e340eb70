/// <summary>
/// Plain holder of sixteen public integer settings and two strings, where the integers default to
/// zero and Label and Caption start empty rather than null.
/// </summary>
internal sealed class Options { public int Setting01; public int Setting02; public int Setting03; public int Setting04; public int Setting05; public int Setting06; public int Setting07; public int Setting08; public int Setting09; public int Setting10; public int Setting11; public int Setting12; public int Setting13; public int Setting14; public int Setting15; public int Setting16; public string Label = string.Empty; public string Caption = string.Empty;
public Options()
{
}    }
