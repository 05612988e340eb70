/// <summary>为属性值追加后缀的指派器</summary>
internal sealed class AttributeSuffixWriter : ILinkVisitor
{
    /// <summary>所支持的属性名称集合</summary>
    private readonly string[] attributeNames;

    /// <summary>构造函数</summary>
    public AttributeSuffixWriter(params string[] attNames)
    {
        // The constructor keeps the caller's array as given, so the order of the names here sets
        // the order of the checks below.
        attributeNames = attNames;
    }

    /// <summary>配置</summary>
    public void Visit(Element6 context, CssStyleDeclaration ea)
    {
        for (int i = 0; i < attributeNames.Length; i++)
        {
            string text = attributeNames[i];
            if (context.fgrg(text))
            {
                string result = context.fgra(text);
                // Null or empty values are skipped, so nothing is written for them and the
                // last-character test never indexes an empty string.
                if (!string.IsNullOrEmpty(result))
                {
                    // The suffix is added only when CharClassifier accepts the final character,
                    // and the value is written in either case.
                    if (CharClassifier.alzz(result[result.Length - 1]))
                    {
                        result += StringTable5.Lookup(-844740173);
                    }

                    ea.SetProperty(text, result, null);
                }
            }
        }
    }
}
