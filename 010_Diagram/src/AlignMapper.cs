/*
 * Maps the six alignment cells of an Align element (left, center, right, top, middle, bottom) and
 * its Del flag between the element and a tokenized stream. InitReferences registers each cell key
 * with two method invokers. ReadElements walks incoming tokens and sends each recognised key to
 * the matching parameterless ApplyAlign method. WriteElements emits every cell through the named
 * overloads. The same six key strings are used for registration, reading and writing, so a key
 * changed in one place must change in all three, and all cell handling goes through the inherited
 * fuq overloads.
 */
using Aspose.Diagram;

internal sealed class AlignMapper : ElementBase

{
    /// <summary>
    /// Element whose cells are read and written; set once in the constructor and used by every
    /// Apply method.
    /// </summary>
    private Align align;
    /// <summary>
    /// The base receives the value of align.actj() together with owner.
    /// </summary>
    public AlignMapper(Align align, DisposableBase2 owner)
        : base((align).actj(), owner)
    {
        this.align = align;
    }


    /// <summary>
    /// Makes six registrations, one per cell, each on the registry returned by abar() and each with
    /// exactly two invokers built from this mapper and a constant name.
    /// </summary>
    protected override void InitReferences()
    {
        HandlerRegistry leftRegistry = this.abar();
        string leftKey = StringTable.GetString2(-231419899);
        MethodInvoker[] leftInvokers = new MethodInvoker[2];
        leftInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231419883));
        leftInvokers[1] = new MethodInvoker(this, StringTable.GetString2(-231419679));
        leftRegistry.Register(leftKey, leftInvokers);
        HandlerRegistry centerRegistry = this.abar();
        string centerKey = StringTable.GetString2(-231419699);
        MethodInvoker[] centerInvokers = new MethodInvoker[2];
        centerInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231419681));
        centerInvokers[1] = new MethodInvoker(this, StringTable.GetString2(-231419739));
        centerRegistry.Register(centerKey, centerInvokers);
        HandlerRegistry rightRegistry = this.abar();
        string rightKey = StringTable.GetString2(-231419725);
        MethodInvoker[] rightInvokers = new MethodInvoker[2];
        rightInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231419748));
        rightInvokers[1] = new MethodInvoker(this, StringTable.GetString2(-231420055));
        rightRegistry.Register(rightKey, rightInvokers);
        HandlerRegistry topRegistry = this.abar();
        string topKey = StringTable.GetString2(-231420042);
        MethodInvoker[] topInvokers = new MethodInvoker[2];
        topInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231420091));
        topInvokers[1] = new MethodInvoker(this, StringTable.GetString2(-231420080));
        topRegistry.Register(topKey, topInvokers);
        HandlerRegistry middleRegistry = this.abar();
        string middleKey = StringTable.GetString2(-231420125);
        MethodInvoker[] middleInvokers = new MethodInvoker[2];
        middleInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231420147));
        middleInvokers[1] = new MethodInvoker(this, StringTable.GetString2(-231420133));
        middleRegistry.Register(middleKey, middleInvokers);
        HandlerRegistry bottomRegistry = this.abar();
        string bottomKey = StringTable.GetString2(-231419935);
        MethodInvoker[] bottomInvokers = new MethodInvoker[2];
        bottomInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231419917));
        bottomInvokers[1] = new MethodInvoker(this, StringTable.GetString2(-231419943));
        bottomRegistry.Register(bottomKey, bottomInvokers);
    }

    /// <summary>
    /// The loop continues as long as abap().eyo returns true for the reader and the constant; each
    /// pass takes the current tag from reader.ooh().
    /// </summary>
    protected override void ReadElements()
    {
        TokenReader reader = new TokenReader();
        while (this.abap().eyo(reader, StringTable.GetString2(-231419855)))
        {
            string tag;
            // A null tag is skipped, and a tag that matches none of the six keys falls through
            // every branch and is ignored, so unknown cells do not stop the loop.
            if ((tag = reader.ooh()) != null)
            {
                if (tag == StringTable.GetString2(-231419899))
                {
                    ApplyAlignLeft();
                }
                else if (tag == StringTable.GetString2(-231419699))
                {
                    ApplyAlignCenter();
                }
                else if (tag == StringTable.GetString2(-231419725))
                {
                    ApplyAlignRight();
                }
                else if (tag == StringTable.GetString2(-231420042))
                {
                    ApplyAlignTop();
                }
                else if (tag == StringTable.GetString2(-231420125))
                {
                    ApplyAlignMiddle();
                }
                else if (tag == StringTable.GetString2(-231419935))
                {
                    ApplyAlignBottom();
                }
            }

        }

    }

    /// <summary>
    /// Writes all six cells on every call in the fixed order left, center, right, top, middle,
    /// bottom, which is the order they reach the output.
    /// </summary>
    protected override void WriteElements()
    {
        ApplyAlignLeft(StringTable.GetString2(-231419899));
        ApplyAlignCenter(StringTable.GetString2(-231419699));
        ApplyAlignRight(StringTable.GetString2(-231419725));
        ApplyAlignTop(StringTable.GetString2(-231420042));
        ApplyAlignMiddle(StringTable.GetString2(-231420125));
        ApplyAlignBottom(StringTable.GetString2(-231419935));
    }

    protected override void ReadDelete()
    {
        // The current Del value is passed to eyo as the fallback, so the result of that call
        // decides what Del holds afterwards.
        align.Del = this.abap().eyo(StringTable.GetString2(-231419205), align.Del);
    }

    protected override void WriteDelete()
    {
        // Written under the same constant key that ReadDelete uses.
        this.abaq().snw(StringTable.GetString2(-231419205), align.Del);
    }

    /// <summary>
    /// The parameterless overloads serve reading: each hands its one cell to fuq without a key.
    /// </summary>
    public void ApplyAlignLeft()
    {
        this.fuq(align.AlignLeft);
    }

    public void ApplyAlignCenter()
    {
        this.fuq(align.AlignCenter);
    }

    public void ApplyAlignRight()
    {
        this.fuq(align.AlignRight);
    }

    public void ApplyAlignTop()
    {
        this.fuq(align.AlignTop);
    }

    public void ApplyAlignMiddle()
    {
        this.fuq(align.AlignMiddle);
    }

    public void ApplyAlignBottom()
    {
        this.fuq(align.AlignBottom);
    }

    /// <summary>
    /// The string overloads serve writing: each hands fuq the key together with the matching cell.
    /// </summary>
    public void ApplyAlignLeft(string name)
    {
        this.fuq(name, align.AlignLeft);
    }

    public void ApplyAlignCenter(string name)
    {
        this.fuq(name, align.AlignCenter);
    }

    public void ApplyAlignRight(string name)
    {
        this.fuq(name, align.AlignRight);
    }

    public void ApplyAlignTop(string name)
    {
        this.fuq(name, align.AlignTop);
    }

    public void ApplyAlignMiddle(string name)
    {
        this.fuq(name, align.AlignMiddle);
    }

    public void ApplyAlignBottom(string name)
    {
        this.fuq(name, align.AlignBottom);
    }
}
