/*
 * Reads three NumericValue3 values from the execution context and treats them as HSV components.
 * It converts them to an RGB Color with ColorMath2.HsvToRgb, first setting the current scope's
 * color space to a decoded name, then making that color the scope's color. The default constructor
 * fills allowedTypes with three NumericValue3 entries, and Process returns true.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SetColorOperation : OperatorSet
{
    #region Fields

    private bool initialized = false;

    #endregion

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public SetColorOperation()
    {
        if (!initialized)
        {
            InitializeFactory();
            initialized = true;
        }
    }

    /// <summary>
    /// Initializes a new instance from serialization data.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The descriptor of serialization context.</param>
    public SetColorOperation(SerializationInfo info, StreamingContext context)
    {
    }

    #endregion

    #region Methods

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231970);
    }

    private void InitializeFactory()
    {
        this.allowedTypes = new Type[]
        {
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3)
        };
    }

    public override bool Process(ExecutionContext context)
    {
        NumericValue3 ase1 = context.PeekDnh();
        NumericValue3 ase2 = context.PeekDnh();
        NumericValue3 ase3 = context.PeekDnh();
        context.GetCurrentScope().SetColorSpace(StringDecoder2.GetString(1580633129), null);
        // The third value read becomes the first HsvToRgb argument and the first value read the
        // last, so the reading order is reversed.
        Color lightSource = ColorMath2.HsvToRgb(ase3.ToSingle(), ase2.ToSingle(), ase1.ToSingle());
        context.GetCurrentScope().SetColor(lightSource);
        return true;
    }

    #endregion
}
