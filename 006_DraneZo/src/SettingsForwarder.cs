/*
 * Forwards name/value pairs to the hpm writer along with the graphics context captured at
 * construction: Register calls Write, and Unregister calls __ne96e11badf12ea74bab3a1c9. Every
 * argument is first passed to pwc.embw with its own StringTable.gike key.
 */
using System.Runtime.CompilerServices;

internal sealed class SettingsForwarder
{
    private readonly hpm writer;

    private readonly IGraphicsContext2 context;

    public SettingsForwarder(IConfigService config, IGraphicsContext2 context, hpm writer)
    {
        pwc.embw(config, StringTable.gike(-259926181));
        pwc.embw(context, StringTable.gike(-259925631));
        pwc.embw(writer, StringTable.gike(-259670757));
        this.context = context;
        this.writer = writer;
    }

    public void Register(string name, string value)
    {
        // Both checks run before the writer is reached, so the writer sees only values that got
        // past pwc.embw.
        pwc.embw(name, StringTable.gike(-259685295));
        pwc.embw(value, StringTable.gike(-259937835));
        this.writer.Write(name, value, this.context);
    }

    public void Unregister(string name, string value)
    {
        pwc.embw(name, StringTable.gike(-259685295));
        pwc.embw(value, StringTable.gike(-259937835));
        this.writer.__ne96e11badf12ea74bab3a1c9(name, value, this.context);
    }
}
