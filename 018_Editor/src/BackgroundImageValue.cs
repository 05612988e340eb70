using System;
using System.Collections.Generic;

using Aspose;

internal sealed partial class BackgroundImageValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<BackgroundImageValue>
{
    public const string Name = "background-image";

    private readonly List<string> urls = new List<string>();

    private readonly byte keyword;

    private readonly List<IPageSource> sources;

    public BackgroundImageValue()
    {
        sources = new List<IPageSource>();
        keyword = 0;
    }

    public BackgroundImageValue(IPageSource source)
    {
        sources = new List<IPageSource>();
        keyword = 0;
        if (source != null)
        {
            sources.Add(source);
        }
    }

    private BackgroundImageValue(byte keywordValue)
    {
        sources = new List<IPageSource>();
        keyword = keywordValue;
    }

    public static readonly BackgroundImageValue None = new BackgroundImageValue((byte)0);

    public static readonly BackgroundImageValue Url = new BackgroundImageValue((byte)1);

    public static readonly BackgroundImageValue Gradient = new BackgroundImageValue((byte)2);

    public static readonly BackgroundImageValue Inherit = new BackgroundImageValue((byte)3);

    public bool Equals(BackgroundImageValue other)
    {
        return cii(this, other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        BackgroundImageValue other = obj as BackgroundImageValue;
        return cii(this, other);
    }

    public static bool operator ==(BackgroundImageValue left, BackgroundImageValue right)
    {
        return cii(left, right);
    }

    public static bool operator !=(BackgroundImageValue left, BackgroundImageValue right)
    {
        return !cii(left, right);
    }
}
