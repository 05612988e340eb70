/// <summary>
/// Resolves one kind of run that is never skippable: a result that is missing, or equal to either
/// of two registry defaults, is replaced by a value that valueType builds.
/// </summary>
internal sealed class BlankRunHandler : RunBase
{
    /// <summary>支持的元素名称</summary>
    public override string GetCodeName() => StringTable5.Lookup(-844952225);

    /// <summary>取得元素对应的编号</summary>
    public override ValueKind3 GetKind() => (ValueKind3)346;

    /// <summary>决定转换器是否需要返回一个元素</summary>
    public override bool IsSkippable() => false;

    /// <summary>创建默认值</summary>
    public override CssValue CreateDefaultValue() => Registry6.Defaults.enuq;

    /// <summary>将值转换为某种格式</summary>
    public override CssValue ResolveRun(Element6 context, ParseContext valueType, DataType2 value, CssStyleDeclaration ea,
        CssValue result, int searchPolicy)
    {
        // Any other result goes to the base class unchanged.
        if (result == null || Registry6.Defaults.eobd == result || Registry6.Defaults.enal == result)
        {
            return valueType.eafy(context, value, valueType.eaft((ValueKind3)76));
        }

        return base.ResolveRun(context, valueType, value, ea, result, searchPolicy);
    }
}
