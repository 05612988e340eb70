/*
 * Moves the fields of a RelEllipticalArcTo row between the row and a tokenized source. OnProcess
 * reads the row's IX and Del. OnEnd walks incoming tokens and sends each of six recognised keys to
 * the Process method for X, Y, A, B, C or D. RegisterHandlers ties the same six keys to one
 * invoker each. Every Process method passes its field to the inherited ApplyValue.
 */
using Aspose.Diagram;
using Aspose.Diagram.Saving;

internal sealed class EllipticalArcGeometry : ProcessingHandler

{
    /// <summary>
    /// Row being filled; set in the constructor and shared by all Process methods.
    /// </summary>
    private RelEllipticalArcTo arcTo;
    public EllipticalArcGeometry(RelEllipticalArcTo arcTo, DisposableBase owner)
        : base((arcTo).__nb8570371d9e171c0af5c0cd1(), owner)
    {
        this.arcTo = arcTo;
    }


    protected override void OnEnd()
    {
        TokenReader reader = new TokenReader();
        // The reader is seeded with an empty string before the first dst call.
        reader.ooh(string.Empty);
        // Loops while source.dst returns true for the reader and the constant; each branch reads
        // the token again through reader.ooh().
        while (source.dst(reader, StringTable.GetString2(-231419251)))
        {
            // Keys are compared in the order X, Y, A, B, C, D; a token that matches none of them
            // is skipped and the loop goes on.
            if (reader.ooh() == StringTable.GetString2(-231420291))
            {
                ProcessX();
                continue;
            }

            if (reader.ooh() == StringTable.GetString2(-231420323))
            {
                ProcessY();
                continue;
            }

            if (reader.ooh() == StringTable.GetString2(-231420797))
            {
                ProcessA();
                continue;
            }

            if (reader.ooh() == StringTable.GetString2(-231412290))
            {
                ProcessB();
                continue;
            }

            if (reader.ooh() == StringTable.GetString2(-231422198))
            {
                ProcessC();
                continue;
            }

            if (reader.ooh() == StringTable.GetString2(-231421462))
            {
                ProcessD();
                continue;
            }
        }
    }

    /// <summary>
    /// Each key is registered on the registry returned by GetOptions with a single invoker built
    /// from this handler and a constant name; the keys are the same ones tested in OnEnd, so the
    /// two lists must change together.
    /// </summary>
    protected void RegisterHandlers()
    {
        HandlerRegistry xRegistry = GetOptions();
        string xKey = StringTable.GetString2(-231420291);
        MethodInvoker[] xInvokers = new MethodInvoker[1];
        xInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231420299));
        xRegistry.Register(xKey, xInvokers);
        HandlerRegistry yRegistry = GetOptions();
        string yKey = StringTable.GetString2(-231420323);
        MethodInvoker[] yInvokers = new MethodInvoker[1];
        yInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231420331));
        yRegistry.Register(yKey, yInvokers);
        HandlerRegistry aRegistry = GetOptions();
        string aKey = StringTable.GetString2(-231420797);
        MethodInvoker[] aInvokers = new MethodInvoker[1];
        aInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231420773));
        aRegistry.Register(aKey, aInvokers);
        HandlerRegistry bRegistry = GetOptions();
        string bKey = StringTable.GetString2(-231412290);
        MethodInvoker[] bInvokers = new MethodInvoker[1];
        bInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231451084));
        bRegistry.Register(bKey, bInvokers);
        HandlerRegistry cRegistry = GetOptions();
        string cKey = StringTable.GetString2(-231422198);
        MethodInvoker[] cInvokers = new MethodInvoker[1];
        cInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231451128));
        cRegistry.Register(cKey, cInvokers);
        HandlerRegistry dRegistry = GetOptions();
        string dKey = StringTable.GetString2(-231421462);
        MethodInvoker[] dInvokers = new MethodInvoker[1];
        dInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231451108));
        dRegistry.Register(dKey, dInvokers);
    }

    protected override void OnProcess()
    {
        // The existing IX and Del values are passed to dsr as fallbacks, and dsr decides what each
        // field holds afterwards.
        arcTo.IX = GetSource().dsr(StringTable.GetString2(-231419198), arcTo.IX);
        arcTo.Del = GetSource().dsr(StringTable.GetString2(-231419205), arcTo.Del);
    }

    public void ProcessX()
    {
        ApplyValue(arcTo.X);
    }

    public void ProcessY()
    {
        ApplyValue(arcTo.Y);
    }

    public void ProcessA()
    {
        ApplyValue(arcTo.A);
    }

    public void ProcessB()
    {
        ApplyValue(arcTo.B);
    }

    public void ProcessC()
    {
        ApplyValue(arcTo.C);
    }

    public void ProcessD()
    {
        ApplyValue(arcTo.D);
    }
}
