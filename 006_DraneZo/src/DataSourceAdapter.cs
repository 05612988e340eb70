using System;

internal class DataSourceAdapter : ResourceBase2, IDataSource2, IDrawable2, IVisualSequence, IBlockSource2, IDisposable
{
    public DataSourceAdapter(string name, ConfigSource config, ElementKind kind) : base(config)
    {
        SourceName = name;
        Kind = kind;
    }

    /// <summary>
    /// Always reports the named source as supported.
    /// </summary>
    public override bool IsSupported
    {
        get { return true; }
    }

    /// <summary>
    /// Always External, whatever the kind.
    /// </summary>
    public override SourceMode Category
    {
        get { return SourceMode.External; }
    }
}
