/*
 * Holds the operand array of a text-showing operator that mixes string runs with numeric position
 * adjustments, and renders it run by run. The array comes from the constructor or from
 * SetOperators, which disables the operator unless it gets a single array operand. ExecuteCore,
 * RenderElement, WriteOperands and AppendTo all read the array back through GetRuns.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Implements {TJ} operator of text positioning.
/// </summary>
internal sealed class GlyphPositionOperator : TextRendererBase, GlyphPositionOperand
{
    private PdfValue[] _glyphsPlacement;

    public GlyphPositionOperator(PdfValue[] args)
        :base(StringResources.StringResource63)
    {
        SetRuns(args);
    }

    /// <summary>
    /// Gets the array.
    /// </summary>
    public PdfValue[] GetRuns() => _glyphsPlacement;

    private void SetRuns(PdfValue[] runs)
    {
        _glyphsPlacement = runs;
    }

    /// <summary>
    /// Accepts exactly one operand, and only if GetArray returns non-null. Any other count, or a
    /// non-array operand, leaves the previous runs in place and sets enabled to false.
    /// </summary>
    public override  void SetOperators(IList<PdfValue> args)
    {
        if (args.Count == 1)
        {
            PdfValue operand = args[0];
            PdfValue[] items = operand.GetArray();
            if (items != null)
            {
                SetRuns(items);
            }
            else
            {
                enabled = false;
            }
        }
        else
        {
            enabled = false;
        }
    }

    protected override void WriteOperands(IByteWriter writer)
    {
        WriteOperandArray(writer, GetRuns());
    }

    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        // Each string is drawn with the number right after it as its adjustment, and that number
        // is consumed; when no number follows, the adjustment is 0. A number that is not consumed
        // this way draws an empty string with that number. For runs ("A", -120, "B", 5, 7), "A"
        // gets -120 and "B" gets 5, then 7 draws an empty fragment.
        for (int i = 0; i < GetRuns().Length; i++)
        {
            PdfValue text = GetRuns()[i];
            if (text.Kind == ValueKind.String)
            {
                int adjustment;
                if (i == GetRuns().Length - 1 || !GetRuns()[i + 1].IsNumber())
                {
                    adjustment = 0;
                }
                else
                {
                    i++;
                    adjustment = GetRuns()[i].GetInt();
                }
                int fontSize = adjustment;
                RenderTextFragment(renderer, NodeConversion.ToFieldTarget(text.GetReference(), renderer.GetContent()), fontSize);
            }
            else
            {
                int gap = GetRuns()[i].GetInt();
                RenderTextFragment(renderer, PdfObjectFactory.CreateStringObjectFromText(string.Empty, (DocumentContext)renderer.GetContent()), gap);
            }
        }
    }

    public override  void AppendTo(StringBuilder sb)
    {
        // The runs are wrapped into one array value so they format as a single operand, followed
        // by a space and the operator name.
        PdfValue items = new PdfValue(GetRuns());
        sb.Append(OperatorBase.FormatObject(NodeConversion.ToNode(items, GetHandler()))).Append(' ');
        sb.Append(GetName());
    }

    public override  void RenderElement(PageRenderer2 renderer, IFontHost fontHost)
    {
        // Draws only the string runs and ignores every numeric adjustment.
        for (int i = 0; i < GetRuns().Length; i++)
        {
            PdfValue text = GetRuns()[i];
            if (text.Kind == ValueKind.String)
            {
                base.RenderElement(renderer, fontHost, NodeConversion.ToFieldTarget(text.GetReference(), fontHost));
            }
        }
    }

    public override  DraneZo.Operator GetOperator(int span)
    {
        DraneZo.Operator obj = new DraneZo.Operators.SetGlyphsPositionShowText(span, this);
        return obj;
    }
    
}
