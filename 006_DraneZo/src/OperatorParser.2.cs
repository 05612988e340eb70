/*
 * Turns the operators of a content stream into processor objects. A static table, built once, maps
 * each operator name to a registered processor. ReadOperator seeks to the offset recorded for an
 * index, collects operands until none parse, then reads a token. It resolves the token to a
 * processor that receives the operands, splitting a run-together token into several names if
 * needed. The content stream and offsets must be set before ReadOperator is called. PositionedText
 * is a positioned element with a size and a hidden flag, and it reports square bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class OperatorParser
{
    private IDocumentNode resources;
    /// <summary>
    /// Shared by every instance and filled only by the static constructor; the initial capacity
    /// 0x49 (73) equals the number of Register calls.
    /// </summary>
    private static readonly FontEntryMap<string, IContentProcessor> operators;
    private IStreamReader contentStream;

    static OperatorParser()
    {
        operators = new FontEntryMap<string, IContentProcessor>(0x49);
        RegisterOperators();
    }

    /// <summary>
    /// Stream positions indexed by the operator index passed to ReadOperator; an index outside the
    /// list throws.
    /// </summary>
    private List<long> offsets = new List<long>();

    public OperatorParser()
    {
    }

    public static bool IsOperatorName(string name)
    {
        bool result;

        // A null name is answered with false without querying the table.
        if (name != null)
        {
            result = operators.ContainsKey(name);
        }
        else
        {
            result = false;
        }
        return result;
    }

    public static bool TryGetOperatorName(StringBuilder builder, out string name)
    {
        // Returns true only when the extracted name is neither null nor empty.
        name = kjx.cvob(builder);
        return !string.IsNullOrEmpty(name);
    }

    private static void Register(NamedOperator op)
    {
        operators.Add(op.GetName(), op);
    }

    public IContentProcessor this[string name]
    {
        get
        {
            // Returns processor.Clone() rather than the registered instance, so operands written
            // to the result stay off the shared table entry; a null entry throws
            // ArgumentException.
            IContentProcessor processor = operators[name];
            if (processor != null)
            {
                return processor.Clone();
            }

            throw new ArgumentException(StringTable.amnu(-292763813));
        }
    }

    private static void RegisterOperators()
    {
        Register(new avu());
        Register(new wwk());
        Register(new ncq());
        Register(new fsz());
        Register(new jzo());
        Register(new cug());
        Register(new ljd());
        Register(new yej());
        Register(new zzf());
        Register(new yek());
        Register(new prb());
        Register(new iix());
        Register(new ijy());
        Register(new eii());
        Register(new akn());
        Register(new tmr());
        Register(new mdj());
        Register(new zof());
        Register(new mdk());
        Register(new sqd());
        Register(new sgi());
        Register(new pnk());
        Register(new vof());
        Register(new zmf());
        Register(new zuj());
        Register(new hvn());
        Register(new esl());
        Register(new xol());
        Register(new hkc());
        Register(new zog());
        Register(new jkn());
        Register(new kyn());
        Register(new ifp());
        Register(new kny());
        Register(new pcd());
        Register(new kvy());
        Register(new mbg());
        Register(new awm());
        Register(new ozu());
        Register(new fua());
        Register(new wka());
        Register(new iiz());
        Register(new dhn());
        Register(new ncr());
        Register(new awp());
        Register(new cgp());
        Register(new rap());
        Register(new eok());
        Register(new mrk());
        Register(new aaf());
        Register(new zol());
        Register(new dwy());
        Register(new orp());
        Register(new qdo());
        Register(new iqo());
        Register(new idx());
        Register(new xgw());
        Register(new aadk());
        Register(new bfd());
        Register(new pni());
        Register(new rkc());
        Register(new pbz());
        Register(new ysi());
        Register(new awn());
        Register(new gdi());
        Register(new vnu());
        Register(new csf());
        Register(new loi());
        Register(new yfw());
        Register(new zhz());
        Register(new knw());
        Register(new ozz());
        Register(new hka());
    }

    public DraneZo.Operator ReadOperator(int index)
    {
        // Read operands
        List<RuleValue> list = new List<RuleValue>();
        this.contentStream.Seek(this.offsets[index], SeekOrigin.Begin);
        this.contentStream.Rewind();
        RuleValue? operand = qxc.eiag.__nc7b40224073e0c539eb7721a(this.contentStream);
        // Operands are read until the parser returns no value, so every operand before the
        // operator token ends up in the list.
        while (operand.HasValue)
        {
            list.Add(operand.Value);
            this.contentStream.Rewind();
            operand = qxc.eiag.__nc7b40224073e0c539eb7721a(this.contentStream);
        }

        bool known;
        string text = this.contentStream.ReadToken(out known);
        DraneZo.Operator result = null;
        IContentProcessor processor = null;
        if (known)
        {
            // A recognised token gets one processor that receives all collected operands.
            processor = this[text];
            processor.Write(list.ToArray());
        }
        else if (text != string.Empty && !this.contentStream.__n05f8d02db34ccad7981a9122())
        {
            // An unrecognised token is split into registered names. A name is taken only if no
            // longer name starts there. Example with names X and XY and token XYX: at "X", "XY"
            // exists, so it is skipped; "XY" is taken, since "XYX" is not a name, and gets the
            // operands; the final "X" gets an empty list.
            string text2 = string.Empty;
            for (int i = 0; i < text.Length; i++)
            {
                text2 += text[i].ToString();
                if (OperatorParser.IsOperatorName(text2) && !HasLongerOperator(text, i + 1, text2))
                {
                    processor = this[text2];
                    processor.Write(list.ToArray());
                    // Operands go only to the first name split off; later names receive an empty
                    // array.
                    list.Clear();
                    text2 = string.Empty;
                }
            }

            // Characters left that form no registered name make the whole token invalid.
            if (text2 != string.Empty)
            {
                throw new ParseException(StringTable.amnu(-292763893));
            }
        }

        // After a split, only the last processor is wrapped into the result; with no processor,
        // null is returned.
        if (processor != null)
        {
            result = DraneZo.Operator.hfwx(index, processor);
            result.hfwp = null;
        }

        return result;
    }

    /// <summary>
    /// Looks at most two characters past next, adding them one at a time to prefix, and reports
    /// whether any extension is a registered name.
    /// </summary>
    private static bool HasLongerOperator(string text, int next, string prefix)
    {
        for (int i = next; i < text.Length && i < next + 2; i++)
        {
            prefix += text[i].ToString();
            if (OperatorParser.IsOperatorName(prefix))
            {
                return true;
            }
        }
        return false;
    }

    public IStreamReader GetContentStream()
    {
        return this.contentStream;
    }

    public void SetContentStream(IStreamReader value)
    {
        this.contentStream = value;
    }

    public List<long> GetOffsets()
    {
        return this.offsets;
    }

    public void SetOffsets(List<long> value)
    {
        this.offsets = value;
    }

    public IDocumentNode GetResources()
    {
        return this.resources;
    }

    public void SetResources(IDocumentNode value)
    {
        this.resources = value;
    }
}
[Serializable]
internal class PositionedText : PositionedElement
{
    private bool hidden;

    private float size;

    public PositionedText(PointF position, string text, float size) : base(position, text)
    {
        this.size = size;
    }

    public override void Accept(ContentVisitor visitor)
    {
        visitor.__n3739a4ea774b93deb991b87d(this);
    }

    public override void Accept(ShapeVisitor visitor)
    {
        visitor.__n3739a4ea774b93deb991b87d(this);
    }

    public override ElementNode CastTo(Type type)
    {
        // Returns this instance whatever type is requested.
        return this;
    }

    public override RectangleF GetBounds()
    {
        // Bounds are a square with side equal to size, anchored at the element's location; e.g.
        // size 12 gives a 12 by 12 rectangle.
        PointF location = this.angp();
        float width = this.GetSize();
        return new RectangleF(location, new SizeF(width, this.GetSize()));
    }

    public bool IsHidden()
    {
        return this.hidden;
    }

    public void SetHidden(bool value)
    {
        this.hidden = value;
    }

    public float GetSize()
    {
        return this.size;
    }

    public void SetSize(float value)
    {
        this.size = value;
    }
}
