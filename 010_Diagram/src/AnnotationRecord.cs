/*
 * Binds one Annotation to a keyed record reader and writer for seven properties (X, Y, ReviewerID,
 * MarkerIndex, Date, Comment, LangID) and the IX and Del flags. RegisterAttributeGroups pairs each
 * property key with two method invokers. ReadXmlElements matches element names against the same
 * keys and calls that property's no-argument Write method. WriteAttributeElements passes each key
 * with its value in a fixed order. The seven key strings are repeated across these three methods,
 * so adding or renaming a property means changing all three together.
 */
#pragma warning disable
using System;
using Aspose.Diagram;

internal sealed class AnnotationRecord : ElementBase
{
    /// <summary>
    /// The wrapped annotation: every Write method reads one of its properties, and ReadRecordFlags
    /// is the only code here that assigns to it.
    /// </summary>
    private Annotation annotation;

    /// <summary>
    /// e is dereferenced for the base call before the body runs, so a null annotation fails with
    /// NullReferenceException before the field is set.
    /// </summary>
    public AnnotationRecord(Annotation e, DisposableBase2 f) : base(e.acuc(), f)
    {
        annotation = e;
    }

    /// <summary>
    /// Each entry pairs a property key with two invokers on this instance, looked up by further
    /// strings; each key must stay identical to the one compared in ReadXmlElements and written in
    /// WriteAttributeElements.
    /// </summary>
    protected override void RegisterAttributeGroups()
    {
        abar().Register(StringTable.GetString2(-231420291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420299)),
          new MethodInvoker(this, StringTable.GetString2(-231420343)) });
        abar().Register(StringTable.GetString2(-231420323), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420331)),
          new MethodInvoker(this, StringTable.GetString2(-231420375)) });
        abar().Register(StringTable.GetString2(-231420355), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420402)),
          new MethodInvoker(this, StringTable.GetString2(-231420389)) });
        abar().Register(StringTable.GetString2(-231420192), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420174)),
          new MethodInvoker(this, StringTable.GetString2(-231420200)) });
        abar().Register(
          StringTable.GetString2(-231420250), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420231)),
          new MethodInvoker(this, StringTable.GetString2(-231420280)) });
        abar().Register(StringTable.GetString2(-231420257), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420563)),
          new MethodInvoker(this, StringTable.GetString2(-231420545)) });
        abar().Register(StringTable.GetString2(-231420599), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420578)),
          new MethodInvoker(this, StringTable.GetString2(-231420625)) });
    }

    protected override void ReadXmlElements()
    {
        TokenReader e = new TokenReader();
        // Each pass refills e and takes its name from e.ooh(); a name that matches none of the
        // seven keys falls through every branch, so unknown elements are skipped and the loop goes
        // on.
        while (abap().eyo(e, StringTable.GetString2(-231420028)))
        {
            String f = e.ooh();
            if (f == StringTable.GetString2(-231420291))
            {
                WriteX();
            }
            else if (f == StringTable.GetString2(-231420323))
            {
                WriteY();
            }
            else if (f == StringTable.GetString2(-231420355))
            {
                WriteReviewerId();
            }
            else if (f == StringTable.GetString2(-231420192))
            {
                WriteMarkerIndex();
            }
            else if (f == StringTable.GetString2(-231420250))
            {
                WriteDate();
            }
            else if (f == StringTable.GetString2(-231420257))
            {
                WriteComment();
            }
            else if (f == StringTable.GetString2(-231420599))
            {
                WriteLangId();
            }
        }
    }

    protected override void WriteAttributeElements()
    {
        WriteX(StringTable.GetString2(-231420291));
        WriteY(StringTable.GetString2(-231420323));
        WriteReviewerId(StringTable.GetString2(-231420355));
        WriteMarkerIndex(StringTable.GetString2(-231420192));
        WriteDate(StringTable.GetString2(-231420250));
        WriteComment(StringTable.GetString2(-231420257));
        WriteLangId(StringTable.GetString2(-231420599));
    }

    /// <summary>
    /// Each flag is assigned from the reader, with its current value passed as the second argument;
    /// SaveRecordFlags writes the same two keys in the same order.
    /// </summary>
    protected override void ReadRecordFlags()
    {
        annotation.IX = abap().eyo(StringTable.GetString2(-231419198), annotation.IX);
        annotation.Del = abap().eyo(StringTable.GetString2(-231419205), annotation.Del);
    }

    protected override void SaveRecordFlags()
    {
        abaq().snw(StringTable.GetString2(-231419198), annotation.IX);
        abaq().snw(StringTable.GetString2(-231419205), annotation.Del);
    }

    /// <summary>
    /// The no-argument overloads hand only the value to fuq, and they are the ones ReadXmlElements
    /// picks by element name.
    /// </summary>
    public void WriteX()
    {
        fuq(annotation.X);
    }

    public void WriteY()
    {
        fuq(annotation.Y);
    }

    public void WriteReviewerId()
    {
        fuq(annotation.ReviewerID);
    }

    public void WriteMarkerIndex()
    {
        fuq(annotation.MarkerIndex);
    }

    public void WriteDate()
    {
        fuq(annotation.Date);
    }

    public void WriteComment()
    {
        fuq(annotation.Comment);
    }

    public void WriteLangId()
    {
        fuq(annotation.LangID);
    }

    /// <summary>
    /// These overloads pass the key along with the value, and WriteAttributeElements uses them once
    /// per property.
    /// </summary>
    public void WriteX(String e)
    {
        fuq(e, annotation.X);
    }

    public void WriteY(String e)
    {
        fuq(e, annotation.Y);
    }

    public void WriteReviewerId(String e)
    {
        fuq(e, annotation.ReviewerID);
    }

    public void WriteMarkerIndex(String e)
    {
        fuq(e, annotation.MarkerIndex);
    }

    public void WriteDate(String e)
    {
        fuq(e, annotation.Date);
    }

    public void WriteComment(String e)
    {
        fuq(e, annotation.Comment);
    }

    public void WriteLangId(String e)
    {
        fuq(e, annotation.LangID);
    }
}
