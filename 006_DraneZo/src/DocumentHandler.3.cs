/*
 * Collects zbk values into a ModelHolder: each zbk reaching the value handler is wrapped in a
 * NamedValueHolder and appended to the current model before the base handler runs.
 */
using System.Text;

internal sealed class DocumentHandler : fjz
{
    private ModelHolder _model;

    public DocumentHandler(wwj reader, fjz parent) : base(reader, parent)
    {
        // ghyr gets one ASCII byte array and ghyq three, and one zbk child sharing this reader is
        // registered.
        ghyr = new byte[][] { Encoding.ASCII.GetBytes(StringTable2.GetString2(2122084575)) };
        ghyq = new byte[][]
        {
            Encoding.ASCII.GetBytes(StringTable2.GetString2(2122085247)),
            Encoding.ASCII.GetBytes(StringTable2.GetString2(2122085206)),
            Encoding.ASCII.GetBytes(StringTable2.GetString2(2122085196))
        };
        ghzf(new yod[] { new zbk(reader, this) });
    }

    public ModelHolder GetDocument()
    {
        return _model;
    }

    public void SetDocument(ModelHolder model)
    {
        _model = model;
    }

    public override void Initialize()
    {
        // Each Initialize replaces any model given through SetDocument with an empty one.
        _model = new ModelHolder();
        base.Initialize();
    }

    public override void __n66e0d872ba224939f0b4ffaa(object value)
    {
        var item = value as zbk;
        if (item != null)
        {
            var holder = new NamedValueHolder();
            holder.SetValue(item.glcb());
            holder.SetOwner(default(tfm));
            GetDocument().GetModel().Add(holder);
        }
        base.__n66e0d872ba224939f0b4ffaa(value);
    }
}
