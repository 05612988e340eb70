/*
 * Several separate helpers live here. TimedWindowBuilder turns a session into a ScriptContext3: it
 * stores the session and zone in a capture object, builds a Context6 from that object's fdrd
 * callback and the session's Window, and wraps it through FromObject. StylePair keeps two child
 * nodes and returns itself when asked for the same pair again. MessageWriter collects a root part
 * and a queue of further parts, then writes one header, each part behind a boundary, and a closing
 * boundary to a stream as UTF-8, escaping text bodies in a quoted-printable style.
 * PageBorderProperties fills its four borders from sprm entries and reports its fields as labelled
 * entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;


internal sealed partial class TimedWindowBuilder : DateTimeFactory {
    public override ScriptContext3 FromObject(object obj)
    {
        // The cast throws InvalidCastException for any object that is not a Context6.
        return new ActionBindings((Context6)obj);
    }
    
    public override ScriptContext3 Now()
    {
        // The using block disposes the session when the method returns, after FromDate has already
        // built the result.
        using (DocumentSession2 session = new DocumentSession2(new ServiceHost()))
        {
            // This runs before FromDate reads the session, so the context is built from the
            // session in its state after the call.
            session.GetHistoryManager().falk();

            ScriptContext3 result = FromDate(session);
            return result;
        }
    }
    

    public override ScriptContext3 FromDate(DocumentSession2 info)
    {
        // Passing null as the zone means no zone is stored in the capture state.
        return FromDateInZone(info, null);
    }
    

    public override ScriptContext3 FromDateInZone(DocumentSession2 info, TimeZoneInfo timeZoneInfo)
    {
        // The capture object outlives this call through its fdrd method, which becomes the
        // Action<Query2> callback; Context6 itself receives only the callback and the session's
        // Window, not the zone.
        WindowCaptureState state = new WindowCaptureState();
        state.Source = info;
        state.Zone = timeZoneInfo;

        Context6 context = new Context6(new Action<Query2>(state.fdrd), state.Source.Window);
        return FromObject(context);
    }

    private sealed partial class WindowCaptureState
    {
        public DocumentSession2 Source;
        public TimeZoneInfo Zone;
    }
}


internal sealed class StylePair : ProcessorBase {

    private ProcessorBase object1;
    private ListBackedPropertyHost object2;

    public StylePair(ProcessorBase object1, ListBackedPropertyHost object2)
        : base(JsxNodeKind.Attribute)
    {
        SetFirstKey(object1);
        SetSecondKey(object2);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ProcessorBase FirstKey()
    {
        return object1;
    }
    

    private void SetFirstKey(ProcessorBase value)
    {
    	object1 = value;
    }
    

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost SecondKey()
    {
        return object2;
    }
    

    private void SetSecondKey(ListBackedPropertyHost value)
    {
    	object2 = value;
    }
    

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static StylePair Create(ProcessorBase object1, ListBackedPropertyHost object2)
    {
        return new StylePair(object1, object2);
    }
    

    internal override ElementBase ApplyTo(ref ExpressionContext.NodeEnumerator conversionContext)
    {
        // The first key is passed before the second, and the enumerator's method receives them in
        // that order.
        return conversionContext.NextFirstThenOptional(FirstKey(), SecondKey());
    }
    
    protected internal override object __n8434553e4cedd6c23429b2a2(IVisitor scrutinee)
    {
        // Calls the visitor overload that takes a StylePair, so the visitor sees the concrete
        // type.
        return scrutinee.Visit(this);
    }
    

public StylePair GetOrCreate(ProcessorBase object1, ListBackedPropertyHost object2)
{
    // The object casts force reference comparison, so an overloaded == on either type is ignored.
    // If both arguments are the very instances already held, the current pair is returned and
    // nothing is allocated; if either differs, a new pair is built.
    return (object)object1 == (object)FirstKey() && (object)object2 == (object)SecondKey()
           ? this
           : Create(object1, object2);
}
}


internal sealed class RecordTypeDispatcher : ChildContainer2
{
    protected override void ApplyTag(int nop)
    {
        // Only three tag values pick a child; any other tag throws a FormatException with a
        // decoded message.
        switch (nop)
        {
            case 61458: SetChild(new TimingStatistics()); break;
            case 61460: SetChild(new RecordHeaderReader()); break;
            case 61463: SetChild(new HeaderValidator()); break;
            default: throw new System.FormatException(StringDecoder2.GetString(1579472483));
        }
    }
}


internal sealed class FixedRangeSource :
    BoundedSetting2
    , IRenderable3
    , IRenderable
    , INamed3
    , ICloneableState
    , IDescribable
{
    /// <summary>
    /// Returns a fixed 0, while GetMaximum below returns a fixed 100; neither depends on any state.
    /// </summary>
    public override int __n24533270cf499cc1d8f2efac()
    {
        return 0;
    }
    
    public override int GetMaximum()
    {
        return 100;
    }
}


internal sealed class MessageWriter : ISink
{
    /// <summary>
    /// A queue keeps the order in which parts were added, and parts are written in that same order.
    /// </summary>
    private readonly Queue<EncodedSource> emails = new Queue<EncodedSource>();
    

    /// <summary>
    /// Written first, always as an encoded text part, before any queued part.
    /// </summary>
    private EncodedSource rootMail;

    public void AddPart(EncodedSource email)
    {
        this.emails.Enqueue(email); 
    }
    

    /// <summary>
    /// A later call replaces the previous root part.
    /// </summary>
    public void __ndfa15f4000051f7fc623eb79(EncodedSource email)
    {
        rootMail = email;
    }
    

    /// <summary>
    /// The root part must be set before this is called, or WriteTextPart reads members of a null
    /// reference and throws NullReferenceException. Output order is header, root part, queued
    /// parts, closing boundary.
    /// </summary>
    internal void WriteTo(Stream outStream)
    {
        StringBuilder sb = new StringBuilder();
        WriteHeader(sb);
        WriteTextPart(sb, this.rootMail);
        WriteParts(sb, this.emails);
        // The whole text is encoded once as UTF-8; each part's own encoding is used only inside
        // its escaped body.
        byte[] buf = Encoding.UTF8.GetBytes(sb.ToString());
        outStream.Write(buf, 0, buf.Length);
        // WriteParts has already drained the queue, so a second call writes the root part again
        // but no earlier parts.
        this.emails.Clear();
    }
    

    private void WriteParts(StringBuilder sb, Queue<EncodedSource> emails)
    {
        // Dequeuing empties the queue as parts are written.
        while (emails.Count > 0)
        {
        	WritePart(sb, emails.Dequeue());
        }
        
        // Only the closing boundary is written here; each part writes its own opening boundary.
        WriteBoundary(sb, true);
    }
    

    private void WriteHeader(StringBuilder sb)
    {
        WriteLine(sb, StringDecoder2.GetString(1580217860));

        // Uses the machine's local time, formatted with a decoded format string.
        DateTime now3 = DateTime.Now;
        this.WriteLine(sb, StringDecoder2.GetString(1580217876) + now3.ToString(StringDecoder2.GetString(1580217899)));
        this.WriteLine(sb, StringDecoder2.GetString(1580262961));
        this.WriteLine(sb, StringDecoder2.GetString(1580218055));
        this.WriteLine(sb, StringDecoder2.GetString(1580218108));
        this.WriteLine(sb, StringDecoder2.GetString(1580217991));
        this.WriteLine(sb);
        this.WriteLine(sb, StringDecoder2.GetString(1580216648));

    }
    

    private void WriteLine(StringBuilder sb, string s)
    {
        sb.Append(s).Append(Environment.NewLine);
    }
    

    private void WriteLine(StringBuilder sb)
    {
        WriteLine(sb, string.Empty);
    }
    

    private void WriteBoundary(StringBuilder sb, bool isEndOfDocument)
    {
        // Every boundary, opening or closing, is preceded by a blank line.
        this.WriteLine(sb);
        if (isEndOfDocument)
        {
            this.WriteLine(sb, StringDecoder2.GetString(1580216693));
            return;
        }
        
        this.WriteLine(sb, StringDecoder2.GetString(1580216614));
    }
    

    private void WritePart(StringBuilder sb, EncodedSource email)
    {
        // Parts that report IsSupported are written unescaped; all others go through the
        // quoted-printable path.
        if (email.IsSupported())
        {
            this.WriteRawPart(sb, email);
            return;
        }
        
        this.WriteTextPart(sb, email);
    }
    

    private void WriteTextPart(StringBuilder sb, EncodedSource email)
    {
        this.WriteBoundary(sb, false);
        this.WriteLine(sb, StringDecoder2.GetString(1580216785) + email.GetKind() + StringDecoder2.GetString(1580697006));
        // The charset text comes from the part encoding's WebName, the same encoding used to
        // escape the body.
        this.WriteLine(sb, StringDecoder2.GetString(1580216828) + email.GetEncoding().WebName + StringDecoder2.GetString(1580700880));
        this.WriteLine(sb, StringDecoder2.GetString(1580216719));
        this.WriteLine(sb, StringDecoder2.GetString(1580216761) + email.GetLabel());
        this.WriteLine(sb);
        this.WriteLine(sb, EncodeQuotedPrintable(email.GetSource(), email.GetEncoding()));
    }
    

    private void WriteRawPart(StringBuilder sb, EncodedSource email)
    {
        this.WriteBoundary(sb, false);
        this.WriteLine(sb, StringDecoder2.GetString(1580216785) + email.GetKind());
        this.WriteLine(sb, StringDecoder2.GetString(1580216384));
        this.WriteLine(sb, StringDecoder2.GetString(1580216761) + email.GetLabel());
        this.WriteLine(sb);
        // The source is copied as is, with no escaping and no line-length limit.
        this.WriteLine(sb, email.GetSource());
    }
    

    private string EncodeQuotedPrintable(string value, Encoding encoding)
    {
        // Null and empty input both return an empty string.
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }

        // num is the output length just after the last space on the current line, or 0 if none;
        // num2 counts characters on the current line; num3 counts inserted breaks.
        int num = 0;
        int num2 = 0;
        StringBuilder stringBuilder = new StringBuilder();
        int num3 = 0;
        string text = value;
        foreach (char c in text)
        {
            int num4 = Convert.ToInt32(c);
            // Only '=' (61) and characters above 126 are escaped; spaces, control characters and
            // other ASCII pass through unchanged.
            if (num4 == 61 || num4 > 126)
            {
                // A character up to 255 that encodes to one byte is escaped from its code point:
                // '=' gives "=3D" and 'é' (233) gives "=E9", each adding 3 to the line count.
                if (num4 <= 255 && encoding.GetBytes(c.ToString()).Length == 1)
                {
                    stringBuilder.Append('=');
                    stringBuilder.Append(Convert.ToString(num4, 16).ToUpper());
                    num2 += 3;
                }
                else
                {
                    // Otherwise every encoded byte gets its own escape, so a character of two
                    // bytes adds six output characters.
                    byte[] bytes = encoding.GetBytes(c.ToString());
                    foreach (byte b in bytes)
                    {
                        stringBuilder.Append('=');
                        stringBuilder.Append(Convert.ToString(b, 16).ToUpper());
                        num2 += 3;
                    }
                }
            }
            else
            {
                stringBuilder.Append(c);
                num2++;
                if (num4 == 32)
                {
                    // Records the position after the space, which is where a line break may later
                    // be inserted.
                    num = stringBuilder.Length;
                }
            }

            // Once the line reaches 73 characters, a break is added. With no space seen, it goes
            // at the end and the count restarts at 0. With a space at length 50 and total length
            // 74, the break goes at 50 and num2 becomes 74 − 50 = 24, since the inserted text's
            // length cancels out.
            if (num2 >= 73)
            {
                if (num == 0)
                {
                    stringBuilder.Insert(stringBuilder.Length, StringDecoder2.GetString(1580636868) + Environment.NewLine);
                    num2 = 0;
                }
                else
                {
                    stringBuilder.Insert(num, StringDecoder2.GetString(1580636868) + Environment.NewLine);
                    num2 = stringBuilder.Length - num - (StringDecoder2.GetString(1580636868) + Environment.NewLine).Length;
                }

                num3++;
                // Clearing num means the next break needs a new space on the new line.
                num = 0;
            }
        }

        // Only when at least one break was inserted, a trailing space is removed and a decoded
        // string appended in its place.
        if (num3 > 0 && stringBuilder.ToString().ToCharArray()[stringBuilder.Length - 1] == ' ')
        {
            stringBuilder.Remove(stringBuilder.Length - 1, 1);
            stringBuilder.Append(StringDecoder2.GetString(1580216440));
        }

        return stringBuilder.ToString();
    }
}
internal sealed class PageBorderProperties : IResources
{
    private BorderProperties topBorder;
    private BorderProperties leftBorder;
    private BorderProperties bottomBorder;
    private BorderProperties rightBorder;
    /// <summary>
    /// These three values start as NullValue, and BuildEntries reports whatever they hold.
    /// </summary>
    private WpageBorderZOrderValue zOrder = WpageBorderZOrderValue.NullValue;
    private WpageBorderDisplayValue display = WpageBorderDisplayValue.NullValue;
    private WpageBorderOffsetValue offset = WpageBorderOffsetValue.NullValue;

    public BorderProperties TopBorder()
    {
        return topBorder;
    }
    

    public void SetTopBorder(BorderProperties value)
    {
        topBorder = value;
    }
    

    public BorderProperties LeftBorder()
    {
        return leftBorder;
    }
    

    public void SetLeftBorder(BorderProperties value)
    {
        leftBorder = value;
    }
    

    public BorderProperties BottomBorder()
    {
        return bottomBorder;
    }
    

    public void SetBottomBorder(BorderProperties value)
    {
        bottomBorder = value;
    }

    public BorderProperties RightBorder()
    {
        return rightBorder;
    }
    

    public void SetRightBorder(BorderProperties value)
    {
        rightBorder = value;
    }
    

    public WpageBorderOffsetValue Offset()
    {
        return offset;
    }
    

    public void SetOffset(WpageBorderOffsetValue value)
    {
        offset = value;
    }

    internal bool ApplyBorderSprm(SprmEntry sprm)
    {
        bool result = true;
        // Both the older and newer sprm code for each side write the same field, and a new
        // BorderProperties built from the entry replaces the earlier one. Any other code returns
        // false and leaves all borders unchanged.
        switch ((SprmOperation)sprm.GetSprm().ewso())
        {
            case SprmOperation.sprmSBrcTop80:
            case SprmOperation.sprmSBrcTop:
                topBorder = new BorderProperties(sprm);
                break;
            case SprmOperation.sprmSBrcLeft80:
            case SprmOperation.sprmSBrcLeft:
                leftBorder = new BorderProperties(sprm);
                break;
            case SprmOperation.sprmSBrcBottom80:
            case SprmOperation.sprmSBrcBottom:
                bottomBorder = new BorderProperties(sprm);
                break;
            case SprmOperation.sprmSBrcRight80:
            case SprmOperation.sprmSBrcRight:
                rightBorder = new BorderProperties(sprm);
                break;
            default:
                result = false;
                break;
        }
        return result;
    }
    

    /// <summary>
    /// Enum values for page border zOrder
    /// </summary>
    internal enum WpageBorderZOrderValue
    {
        [Description("front")]
        Front,
        [Description("back")]
        Back,
        [Description("null value")]
        NullValue,
    }
    


    /// <summary>
    /// Enum values for page border display
    /// </summary>
    internal enum WpageBorderDisplayValue
    {
        [Description("allPages")]
        AllPages,
        [Description("firstPage")]
        FirstPage,
        [Description("notFirstPage")]
        NotFirstPage,
        [Description("null value")]
        NullValue,
    }
    


    /// <summary>
    /// Enum values for page border offsetFrom
    /// </summary>
    internal enum WpageBorderOffsetValue
    {
        [Description("page")]
        Page,
        [Description("text")]
        Text,
        [Description("null value")]
        NullValue,
    }
    

    public ItemDescriptor2[] BuildEntries()
    {
        var properties = new List<ItemDescriptor2>();

        // Entries come in a fixed order (zOrder, display, offset), each paired with a decoded
        // label.
        properties.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580671309), zOrder));
        properties.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580726235), display));
        properties.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580671296), offset));

        return properties.ToArray();
    }
    

    public ItemDescriptor4[] BuildLinkEntries()
    {
        var trains = new List<ItemDescriptor4>();

        // A border never set stays null and is passed as null; a non-null border that is not
        // IResources makes the cast throw.
        trains.Add(new ItemDescriptor4(StringDecoder2.GetString(1580697898), (IResources)topBorder));
        trains.Add(new ItemDescriptor4(StringDecoder2.GetString(1580725851), (IResources)leftBorder));
        trains.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719880), (IResources)bottomBorder));
        trains.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719903), (IResources)rightBorder));

        return trains.ToArray();
    }
    

    internal void EnsureDefaultName(RtfContainer settings, StyleCatalog2 border, string index)
    {
        // A null or empty index is replaced with a decoded default; settings and border are not
        // read.
        if (string.IsNullOrEmpty(index))
        {
            index = StringDecoder2.GetString(1580671315);
        }
    }
}
