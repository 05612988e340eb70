using Aspose.Diagram;

/// <summary>
/// Binds a Scratch row to an element reader. LoadFlags and SaveFlags carry the row's IX and Del
/// attributes, and ProcessTokens walks the child elements read from input, routing each one by name
/// to a cell handler. ProcessAllTokens instead visits all six cells by name in a fixed order,
/// whatever the input holds. X and Y go through the base ProcessCell. A to D are handed to a
/// SolutionValueHandler built with the same options, which calls Execute on the token path and
/// ApplyChanges on the fixed path.
/// </summary>
internal sealed class ChildShapeReader : ElementBase
{
    private Scratch scratch;

    private DisposableBase2 options;

    public ChildShapeReader(Scratch scratch, DisposableBase2 options)
        : base(scratch.GetElementName(), options)
    {
        this.scratch = scratch;
        this.options = options;
    }

    protected override void ProcessTokens()
    {
        TokenReader nTElement = new TokenReader();
        // Names are matched exactly: Start goes to X, Move to Y, Line to A, Ellipse to C,
        // Ellipse_sh to D, and the table-supplied name to B. Any other name is skipped.
        while (Reader().ReadNext(nTElement, "Line"))
        {
            string name = nTElement.GetName();
            switch (name)
            {
                case "Start":
                    ProcessX();
                    break;
                case "Move":
                    ProcessY();
                    break;
                case "Line":
                    ProcessA();
                    break;
                case "Ellipse":
                    ProcessC();
                    break;
                case "Ellipse_sh":
                    ProcessD();
                    break;
                default:
                    if (name == StringTable.GetString2(-231412290))
                    {
                        ProcessB();
                    }
                    break;
            }
        }
    }

    protected override void ProcessAllTokens()
    {
        // The order here is X, Y, A, B, C, D, which differs from the order of the switch in
        // ProcessTokens.
        ProcessX("Start");
        ProcessY("Move");
        ProcessA("Line");
        ProcessB(StringTable.GetString2(-231412290));
        ProcessC("Ellipse");
        ProcessD("Ellipse_sh");
    }

    protected override void LoadFlags()
    {
        // The current values serve as defaults, so an absent attribute leaves IX or Del unchanged.
        scratch.IX = Reader().ReadAttribute("IX", scratch.IX);
        scratch.Del = Reader().ReadAttribute("Del", scratch.Del);
    }

    protected override void SaveFlags()
    {
        Writer().WriteAttribute("IX", scratch.IX);
        Writer().WriteAttribute("Del", scratch.Del);
    }

    public void ProcessX()
    {
        ProcessCell(scratch.X);
    }

    public void ProcessY()
    {
        ProcessCell(scratch.Y);
    }

    public void ProcessA()
    {
        new SolutionValueHandler(scratch.A, options).Execute();
    }

    public void ProcessB()
    {
        new SolutionValueHandler(scratch.B, options).Execute();
    }

    public void ProcessC()
    {
        new SolutionValueHandler(scratch.C, options).Execute();
    }

    public void ProcessD()
    {
        new SolutionValueHandler(scratch.D, options).Execute();
    }

    public void ProcessX(string name)
    {
        ProcessCell(name, scratch.X);
    }

    public void ProcessY(string name)
    {
        ProcessCell(name, scratch.Y);
    }

    public void ProcessA(string name)
    {
        new SolutionValueHandler(scratch.A, options).ApplyChanges();
    }

    public void ProcessB(string name)
    {
        new SolutionValueHandler(scratch.B, options).ApplyChanges();
    }

    public void ProcessC(string name)
    {
        new SolutionValueHandler(scratch.C, options).ApplyChanges();
    }

    public void ProcessD(string name)
    {
        new SolutionValueHandler(scratch.D, options).ApplyChanges();
    }
}
