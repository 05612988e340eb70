/*
 * Represents a pattern-kind color value built around a shading object (PageContent2) that it
 * either creates or finds by name. The first two constructors create a new shading from four
 * bounds and a minimum and maximum, the second choosing the Lookup or Direct kind by whether the
 * PatternCombiner source has a lookup. The third finds an existing entry in the document's
 * previous map. The domain, range, color space, minimum and maximum getters read straight from
 * that shading object, and GetChildren exposes the transform's children followed by the output
 * name.
 */
using System;
using System.Collections.Generic;

sealed class ShadingPattern : ValueMapBase
{
    private static readonly double[] emptyLimits = new double[0];
    private readonly INamedValue output;
    private readonly PageContent2 evaluator;
    private readonly IImageProcessor patternSource;
    private IDataSource2 transform;

    public ShadingPattern(IDocumentNodeMap document, PatternType type, double[] bounds, double minimum, double maximum)
    {
        // Exactly four bounds are required; each becomes a real-number element of a new array.
        if (bounds.Length != 4)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581160806));
        }

        IMutableNodeList array = PdfObjectFactory.CreateArray((DocumentContext)document);
        for (int index = 0; index < bounds.Length; index++)
        {
            array.Add((IStreamObject)PdfObjectFactory.CreateRealNumber(bounds[index]));
        }

        // The shading factory sets output through its out parameter.
        evaluator = PdfObjectFactory.CreateShading(document, ShadingKind.Direct, type, array, PdfObjectFactory.CreateRealNumber(minimum), PdfObjectFactory.CreateRealNumber(maximum), out output);
    }

    public ShadingPattern(IDocumentNodeMap document, IImageProcessor source, PatternType type, double[] bounds, double minimum, double maximum)
    {
        if (source.GetFilter() != ColorSpaceKind.Pattern)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581160819));
        }

        // The cast assumes every Pattern-filter source is a PatternCombiner; any other type throws
        // InvalidCastException here.
        PatternCombiner combiner = (PatternCombiner)source;
        if (bounds.Length != 4)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581160806));
        }

        IMutableNodeList array = PdfObjectFactory.CreateArray((DocumentContext)document);
        for (int index = 0; index < bounds.Length; index++)
        {
            array.Add((IStreamObject)PdfObjectFactory.CreateRealNumber(bounds[index]));
        }

        INumericValue minimumValue = PdfObjectFactory.CreateRealNumber(minimum);
        INumericValue maximumValue = PdfObjectFactory.CreateRealNumber(maximum);
        output = PdfObjectFactory.CreateName(StringDecoder2.GetString(1581160722));
        if (combiner.GetLookup() != null)
        {
            evaluator = PdfObjectFactory.CreateShading(document, ShadingKind.Lookup, type, array, minimumValue, maximumValue, out output);
        }
        else
        {
            evaluator = PdfObjectFactory.CreateShading(document, ShadingKind.Direct, type, array, minimumValue, maximumValue, out output);
        }

        patternSource = combiner.GetLookup();
        // Without a lookup both patternSource and transform stay null.
        if (patternSource != null)
        {
            // Going through SetTransform checks that the decode parameters' root matches the
            // lookup's filter, so a mismatch throws from the constructor.
            SetTransform(GetPatternSource().GetDecodeParms());
        }
    }

    public ShadingPattern(IImageProcessor source, INamedValue name, IDocumentNodeMap document)
    {
        if (source.GetFilter() != ColorSpaceKind.Pattern)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581160819));
        }

        if (document.GetPrevious() == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581160741));
        }

        // Matches name.GetValue() against each key of the previous map; with no match evaluator
        // stays null and the constructor throws.
        foreach (string key in document.GetPrevious().Keys())
        {
            if (name.GetValue() == key)
            {
                evaluator = new PageContent2(document.GetPrevious()[key].GetWav());
            }
        }

        if (evaluator == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581160741));
        }

        output = name;
        PatternCombiner combiner = (PatternCombiner)source;
        if (combiner.GetLookup() != null)
        {
            patternSource = combiner.GetLookup();
            // Unlike the second constructor, the transform is assigned directly, without
            // SetTransform's filter check.
            transform = patternSource.GetDecodeParms();
        }
    }
    public PageContent2 GetEvaluator()
    {
        return evaluator;
    }

    public INamedValue GetOutput()
    {
        return output;
    }

    public INode2 GetDomain()
    {
        return evaluator.GetOperators();
    }

    public PdfStream GetRange()
    {
        return evaluator.GetStreamSource();
    }

    public IDocumentNodeMap GetColorSpace()
    {
        return evaluator.GetParent();
    }

    public double GetMinimum()
    {
        return evaluator.GetTitle().DoubleValue();
    }

    public double GetMaximum()
    {
        return evaluator.GetDescription().DoubleValue();
    }

    public IImageProcessor GetPatternSource()
    {
        return patternSource;
    }

    public IDataSource2 GetTransform()
    {
        return transform;
    }

    /// <summary>
    /// Needs a pattern source, and value.GetRoot() must equal that source's filter; either failure
    /// throws ArgumentException and leaves transform unchanged.
    /// </summary>
    public void SetTransform(IDataSource2 value)
    {
        if (GetPatternSource() == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581160759));
        }

        if (GetPatternSource().GetFilter() != value.GetRoot())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581160928));
        }

        transform = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override IList<IStreamObject> GetChildren()
    {
        var children = new List<IStreamObject>();
        // With a pattern source, the transform's children come first and output last; e.g.
        // children [a, b] give [a, b, output], and without a source only [output].
        if (GetPatternSource() != null)
        {
            foreach (IStreamObject child in GetTransform().GetChildren())
            {
                children.Add(child);
            }
        }

        children.Add((IStreamObject)output);
        return children;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override double[] GetLimits()
    {
        // One shared zero-length array is returned on every call.
        return emptyLimits;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ColorSpaceKind GetRoot()
    {
        // Always Pattern, matching the filter the constructors require of a source.
        return ColorSpaceKind.Pattern;
    }
}
