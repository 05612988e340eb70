/*
 * Represents an axial shading dictionary (ShadingType 2 in PDF) with its Coords, Domain and Extend
 * entries. The constructors validate their arguments and write the entries. The getters return
 * cached fields or, when a field is unset, read the entry lazily from the dictionary. When an
 * entry is absent they fall back to the PDF defaults: Domain [0 1] and Extend [false false].
 */
using System;

internal sealed class DomainRangeSpec : OperandList
{
    private IMutableNodeList coordsArray;

    private IMutableNodeList extendArray;

    private double[] domainValues;

    internal DomainRangeSpec(DocumentContext context, IMutableNodeList coords, IDoubleSeries[] functions, IImageProcessor processor, IDataSource2 source)
        : base(context, processor, source, functions)
    {
        if (coords == null)
        {
            throw new ArgumentNullException("coords");
        }
        if (functions == null)
        {
            throw new ArgumentNullException("functions");
        }
        // Coords holds the axis endpoints x0, y0, x1, y1, so exactly four numbers are required.
        if (coords.GetCount() != 4)
        {
            throw new ArgumentException("coords array should contain 4 numbers");
        }
        SetChild("ShadingType", PdfObjectFactory.CreateNumber(2));
        coordsArray = coords;
        SetChild("Coords", coordsArray);
    }

    /// <summary>
    /// Adds Domain and Extend entries on top of the basic constructor; both extend flags default to
    /// false.
    /// </summary>
    internal DomainRangeSpec(DocumentContext context, IMutableNodeList coords, IDoubleSeries[] functions, IImageProcessor processor, IDataSource2 source, double[] domain, bool extendStart = false, bool extendEnd = false)
        : this(context, coords, functions, processor, source)
    {
        if (domain == null)
        {
            throw new ArgumentNullException("domain");
        }
        if (domain.Length != 2)
        {
            throw new ArgumentException("domain array should containt 2 numbers");
        }
        // The caller's array is kept as the value that GetDomain returns.
        domainValues = domain;
        IMutableNodeList domainList = PdfObjectFactory.CreateArray(context);
        double[] values = domain;
        foreach (double value in values)
        {
            domainList.Add(PdfObjectFactory.CreateRealNumber(value));
        }
        SetChild("Domain", domainList);
        IMutableNodeList extendList = PdfObjectFactory.CreateArray(context);
        extendList.Add(new PdfBoolean(extendStart));
        extendList.Add(new PdfBoolean(extendEnd));
        SetChild("Extend", extendList);
    }

    public IMutableNodeList GetValues()
    {
        if (coordsArray == null)
        {
            // Throws InvalidOperationException when the Coords entry yields no array.
            coordsArray = GetChild("Coords").GetSdl();
            if (coordsArray == null)
            {
                throw new InvalidOperationException("shading axial coords is null");
            }
        }
        return coordsArray;
    }

    public double[] GetDomain()
    {
        if (domainValues == null)
        {
            if (ContainsKey("Domain"))
            {
                IMutableNodeList list = GetChild("Domain").GetSdl();
                // The array is sized from the stored list, so its length follows the dictionary
                // entry.
                domainValues = new double[list.GetCount()];
                int index = 0;
                foreach (IStreamObject item in list)
                {
                    domainValues[index++] = item.GetSm().ToDouble();
                }
            }
            else
            {
                domainValues = new double[2]
                {
                    0.0,
                    1.0
                };
            }
        }
        return domainValues;
    }

    public IMutableNodeList GetOptions()
    {
        if (extendArray == null)
        {
            if (ContainsKey("Extend"))
            {
                extendArray = GetChild("Extend").GetSdl();
            }
            else
            {
                // The default array is cached in the field but never set as a child, so
                // ContainsKey("Extend") stays false.
                extendArray = PdfObjectFactory.CreateArray(this);
                extendArray.Add(PdfObjectFactory.CreateBoolean(false));
                extendArray.Add(PdfObjectFactory.CreateBoolean(false));
            }
        }
        return extendArray;
    }
}
