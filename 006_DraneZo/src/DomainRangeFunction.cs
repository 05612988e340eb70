/*
 * Builds a function dictionary node and reads it back. The constructors check their inputs, then
 * write a type number, the domain node list and, optionally, a two-number value array and a pair
 * of boolean flags as children under string keys. The getters read those children back into fields
 * on first use. Each getter caches its first result, so later changes to those child entries are
 * not seen by it. The functions array goes to the base constructor and is also kept in a field.
 */
using System;
using DraneZo.Annotations;
using DraneZo.Devices;
using DraneZo;






internal sealed class DomainRangeFunction : OperandList
{
    private IMutableNodeList domainArray;

    private IMutableNodeList rangeArray;

    private IDoubleSeries[] functions;

    private Double[] domainValues;

    internal DomainRangeFunction(DocumentContext context, IMutableNodeList domainArray, IDoubleSeries[] functions, IImageProcessor imageProcessor, IDataSource2 dataSource)
        : base(context, imageProcessor, dataSource, functions)
    {
        if (domainArray == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581180383));
        }

        if (functions == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581180368));
        }

        // The domain node list must hold exactly six entries. A list of any other length is
        // rejected before this constructor writes any child.
        if (domainArray.GetCount() != 6)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580461518));
        }

        // The type number is written before the domain list, so a failed check above leaves
        // neither of these two children written.
        SetChild(StringDecoder2.GetString(1580231911), PdfObjectFactory.CreateNumber(3));
        this.domainArray = domainArray;
        SetChild(StringDecoder2.GetString(1580231808), this.domainArray);
        this.functions = functions;
    }

    /// <summary>
    /// Chains to the first constructor, so its checks and children come first. It then requires
    /// exactly two domain values, stores them as reals, and writes a two-entry flag array from
    /// extendStart and extendEnd, which default to false.
    /// </summary>
    internal DomainRangeFunction(DocumentContext context, IMutableNodeList domainArray, IDoubleSeries[] functions, IImageProcessor imageProcessor, IDataSource2 dataSource, Double[] domainValues, Boolean extendStart = false, Boolean extendEnd = false)
        : this(context, domainArray, functions, imageProcessor, dataSource)
    {
        if (domainValues == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581180389));
        }

        if (domainValues.Length != 2)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581160648));
        }

        this.domainValues = domainValues;
        IMutableNodeList extendFlags;
        IMutableNodeList values = PdfObjectFactory.CreateArray(context);
        foreach (Double value in domainValues)
        {
            values.Add(PdfObjectFactory.CreateRealNumber(value));
        }

        SetChild(StringDecoder2.GetString(1580231831), values);
        {
            extendFlags = PdfObjectFactory.CreateArray(context);
            extendFlags.Add(new PdfBoolean(extendStart));
            extendFlags.Add(new PdfBoolean(extendEnd));
            SetChild(StringDecoder2.GetString(1580231850), extendFlags);
        }
    }

    /// <summary>
    /// Returns the cached list. When the field is null, it reads the child under the key the
    /// constructor wrote, and throws InvalidOperationException if that child yields no node list.
    /// </summary>
    public IMutableNodeList GetDomainArray()
    {
        if (domainArray == null)
        {
            domainArray = GetChild(StringDecoder2.GetString(1580231808)).GetSdl();
            if (domainArray == null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581160663));
            }
        }

        return domainArray;
    }

    /// <summary>
    /// Converts each entry of the value child to a double, in order. For example, a stored pair 0.5
    /// and 2 becomes {0.5, 2.0}. Without that child the result is {0, 1}. Either way the array is
    /// cached.
    /// </summary>
    public Double[] GetDomainValues()
    {
        if (domainValues == null)
        {
            if (ContainsKey(StringDecoder2.GetString(1580231831)))
            {
                IMutableNodeList values = GetChild(StringDecoder2.GetString(1580231831)).GetSdl();
                domainValues = new Double[values.GetCount()];
                Int32 index = 0;
                foreach (IStreamObject item in values)
                {
                    domainValues[index++] = item.GetSm().ToDouble();
                }
            }
            else
            {
                domainValues = new Double[] { 0d, 1d };
            }
        }

        return domainValues;
    }

    /// <summary>
    /// Reads the child under the key the second constructor uses for its two boolean flags. When
    /// that child is absent, it builds a two-entry list of false values with no SetChild call.
    /// </summary>
    public IMutableNodeList GetRangeArray()
    {
        if (rangeArray == null)
        {
            if (ContainsKey(StringDecoder2.GetString(1580231850)))
            {
                rangeArray = GetChild(StringDecoder2.GetString(1580231850)).GetSdl();
            }
            else
            {
                rangeArray = PdfObjectFactory.CreateArray(this);
                rangeArray.Add(PdfObjectFactory.CreateBoolean(false));
                rangeArray.Add(PdfObjectFactory.CreateBoolean(false));
            }
        }

        return rangeArray;
    }
}
