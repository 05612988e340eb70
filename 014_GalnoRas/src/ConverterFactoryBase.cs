/*
 * Base for factories that build an IDocument from a ConvertRequestBuilder, keeping the settings
 * and target type given at construction for subclasses to read.
 */
using System;
using GalnoRas.Conversion;

internal abstract class ConverterFactoryBase
{
    private readonly ConverterSettings settings;
    private readonly Type targetType;

    public abstract IDocument CreateConverter(ConvertRequestBuilder request);

    protected ConverterFactoryBase(ConverterSettings settings, Type targetType)
    {
        this.targetType = targetType;
        this.settings = settings;
    }

    protected ConverterSettings GetSettings()
    {
        return settings;
    }

    protected Type GetTargetType()
    {
        return targetType;
    }

    /// <summary>
    /// True when the stored target type is IDocumentLoader2 itself or implements or derives from
    /// it.
    /// </summary>
    public bool IsDocumentTarget()
    {
        return typeof(IDocumentLoader2).IsAssignableFrom(GetTargetType());
    }
}
