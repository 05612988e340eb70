/// <summary>
/// Writes to an untyped target object through many overloads of Emit and of the numbered variants
/// Emit2 through Emit10. Apart from the single-argument Emit(object target), every overload takes
/// an IColorSpaceInfo as its last parameter. The other parameters vary: a name alone, a name and a
/// string value, a prefix with a name and value, or a name with gvn or saf data, sometimes with a
/// bool flag or bdp options. Ten variants share the exact signature of target, name, value and
/// color space, so callers choose among them by method name, not by argument types.
/// </summary>
internal interface IElementWriter : oxg
{
    void Emit2(object target, string name, gvn data, IColorSpaceInfo colorSpace);
    void Emit(object target, string prefix, string name, string value, bool flag, IColorSpaceInfo colorSpace);
    void Emit(object target, string name, gvn data, string value, IColorSpaceInfo colorSpace);
    void Emit3(object target, string name, string value, bool flag, IColorSpaceInfo colorSpace);
    void Emit2(object target, string name, string value, IColorSpaceInfo colorSpace);
    void Emit2(object target, string name, string value, bool flag, IColorSpaceInfo colorSpace);
    void Emit3(object target, string name, string value, IColorSpaceInfo colorSpace);
    void Emit8(object target, string name, string value, IColorSpaceInfo colorSpace);
    void Emit(object target, IColorSpaceInfo colorSpace);
    void Emit5(object target, string name, string value, IColorSpaceInfo colorSpace);
    void Emit9(object target, string name, string value, IColorSpaceInfo colorSpace);
    void Emit(object target, string name, gvn data, bool flag, IColorSpaceInfo colorSpace);
    void Emit(object target, string prefix, string name, string value, bdp options, IColorSpaceInfo colorSpace);
    void Emit7(object target, string name, string value, IColorSpaceInfo colorSpace);
    void Emit3(object target, string name, IColorSpaceInfo colorSpace);
    void Emit(object target, string name, saf data, IColorSpaceInfo colorSpace);
    void Emit(object target, string prefix, string name, string value, IColorSpaceInfo colorSpace);
    void Emit(object target, string name, string value, IColorSpaceInfo colorSpace);
    void Emit10(object target, string name, string value, IColorSpaceInfo colorSpace);
    void Emit6(object target, string name, string value, IColorSpaceInfo colorSpace);
    void Emit4(object target, string name, string value, IColorSpaceInfo colorSpace);
    void Emit(object target, string name, string value, bool flag, IColorSpaceInfo colorSpace);
    void Emit4(object target, string name, IColorSpaceInfo colorSpace);
    void Emit(object target, string name, IColorSpaceInfo colorSpace);
    void Emit(object target);
    void Emit(object target, string name, gvn data, IColorSpaceInfo colorSpace);
    void Emit2(object target, string name, IColorSpaceInfo colorSpace);
}
