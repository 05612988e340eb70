/*
 * Abstract color-space contract that supplies default foreground and background values as
 * EventArgsA. It builds named color maps from paired source and target colors given as abej
 * arrays, uint arrays or uint-keyed dictionaries. It also reports its component and alternate
 * spaces as FontProgramType arrays.
 */
using System.Collections.Generic;

internal abstract class ColorSpaceBase {
    public abstract EventArgsA GetDefaultColor();
    public abstract EventArgsA GetDefaultBackground();
    public abstract EventArgsA CreateColorMap(abej[] sourceColors, abej[] targetColors, string name);
    public abstract EventArgsA CreateColorMapIndexed(uint[] sourceColors, uint[] targetColors, string name);
    public abstract EventArgsA CreateColorMapDictionary(System.Collections.Generic.IDictionary<uint, abej> sourceColors, System.Collections.Generic.IDictionary<uint, abej> targetColors, string name);
    internal abstract FontProgramType[] GetComponentSpaces();
    internal abstract FontProgramType[] GetAlternateSpaces();
}
