/*
 * Binds the X, Y, A, B, C and D values of an EllipticalArcTo to named entries of an ElementBase,
 * and binds its IX and Del fields to saved state. DefineFormulas registers each name with a pair
 * of invokers on this object. ReadRecords walks incoming tokens and applies the arc value for each
 * known name, and ApplyAllValues pushes all six values under their names. The same six string keys
 * appear in the same order in all three places, so adding a value means changing each of them.
 */
namespace Aspose.Diagram;

internal sealed class EllipticalArcMapper : ElementBase
{
    private EllipticalArcTo arc;

    public EllipticalArcMapper(EllipticalArcTo arc, DisposableBase2 owner)
        : base(arc.__nb8570371d9e171c0af5c0cd1(), owner)
    {
        this.arc = arc;
    }

    protected override void DefineFormulas()
    {
        // Each call registers one name with two MethodInvoker entries bound to this instance; the
        // keys used here match the ones tested in ReadRecords.
        abar().Register(StringTable.GetString2(-231420291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420299)), new MethodInvoker(this, StringTable.GetString2(-231420343)) });
        abar().Register(StringTable.GetString2(-231420323), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420331)), new MethodInvoker(this, StringTable.GetString2(-231420375)) });
        abar().Register(StringTable.GetString2(-231420797), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420773)), new MethodInvoker(this, StringTable.GetString2(-231421073)) });
        abar().Register(StringTable.GetString2(-231412290), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451084)), new MethodInvoker(this, StringTable.GetString2(-231451120)) });
        abar().Register(StringTable.GetString2(-231422198), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451128)), new MethodInvoker(this, StringTable.GetString2(-231450908)) });
        abar().Register(StringTable.GetString2(-231421462), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451108)), new MethodInvoker(this, StringTable.GetString2(-231450888)) });
    }

    protected override void ReadRecords()
    {
        TokenReader tokenReader = new TokenReader();
        // Loops for as long as eyo fills tokenReader. The name from ooh selects which value to
        // apply, and a name that matches none of the six is skipped without error.
        while (abap().eyo(tokenReader, StringTable.GetString2(-231450932)))
        {
            string name = tokenReader.ooh();
            if (name == StringTable.GetString2(-231420291))
            {
                ApplyXValue();
            }
            else if (name == StringTable.GetString2(-231420323))
            {
                ApplyYValue();
            }
            else if (name == StringTable.GetString2(-231420797))
            {
                ApplyAValue();
            }
            else if (name == StringTable.GetString2(-231412290))
            {
                ApplyBValue();
            }
            else if (name == StringTable.GetString2(-231422198))
            {
                ApplyCValue();
            }
            else if (name == StringTable.GetString2(-231421462))
            {
                ApplyDValue();
            }
        }
    }

    protected override void ApplyAllValues()
    {
        ApplyXValue(StringTable.GetString2(-231420291));
        ApplyYValue(StringTable.GetString2(-231420323));
        ApplyAValue(StringTable.GetString2(-231420797));
        ApplyBValue(StringTable.GetString2(-231412290));
        ApplyCValue(StringTable.GetString2(-231422198));
        ApplyDValue(StringTable.GetString2(-231421462));
    }

    protected override void LoadState()
    {
        // The current IX and Del go to eyo alongside each key, and the returned values are stored
        // back over them.
        arc.IX = abap().eyo(StringTable.GetString2(-231419198), arc.IX);
        arc.Del = abap().eyo(StringTable.GetString2(-231419205), arc.Del);
    }

    protected override void SaveState()
    {
        // Writes the same two keys that LoadState reads, so the two methods must stay in step.
        abaq().snw(StringTable.GetString2(-231419198), arc.IX);
        abaq().snw(StringTable.GetString2(-231419205), arc.Del);
    }

    /// <summary>
    /// The parameterless forms serve ReadRecords. The overloads that take a name serve
    /// ApplyAllValues and pass the name on to fuq together with the value.
    /// </summary>
    public void ApplyXValue()
    {
        fuq(arc.X);
    }

    public void ApplyYValue()
    {
        fuq(arc.Y);
    }

    public void ApplyAValue()
    {
        fuq(arc.A);
    }

    public void ApplyBValue()
    {
        fuq(arc.B);
    }

    public void ApplyCValue()
    {
        fuq(arc.C);
    }

    public void ApplyDValue()
    {
        fuq(arc.D);
    }

    public void ApplyXValue(string name)
    {
        fuq(name, arc.X);
    }

    public void ApplyYValue(string name)
    {
        fuq(name, arc.Y);
    }

    public void ApplyAValue(string name)
    {
        fuq(name, arc.A);
    }

    public void ApplyBValue(string name)
    {
        fuq(name, arc.B);
    }

    public void ApplyCValue(string name)
    {
        fuq(name, arc.C);
    }

    public void ApplyDValue(string name)
    {
        fuq(name, arc.D);
    }
}
