/// <summary>
/// Abstract base that identifies a measurement by a TagKind token fixed at construction. Equality
/// compares the tokens' codes, while hashing and text come from the token itself. Static factories
/// pair a double with a fixed TagKind option to build the concrete subclasses, so callers pick the
/// kind by choosing a method.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
internal abstract class Measurement : System.IEquatable<Measurement>
{
    private readonly TagKind token;

    protected Measurement(TagKind token)
    {
        this.token = token;
    }

    public TagKind Token()
    {
        return this.token;
    }

    public virtual bool Equals(Measurement other)
    {
        if (other == null)
        {
            return false;
        }

        if ((object)this == other)
        {
            return true;
        }

        // Only the token codes are compared, so any data a subclass adds is ignored unless the
        // subclass overrides this method.
        return this.Token().GetCode() == other.Token().GetCode();
    }

    public override bool Equals(object obj)
    {
        // An object that is not a Measurement becomes null through the as cast and so compares
        // unequal.
        return this.Equals(obj as Measurement);
    }

    public override int GetHashCode()
    {
        return this.Token().GetHashCode();
    }

    public override string ToString()
    {
        return this.Token().ToString();
    }

    /// <summary>
    /// Tags are fixed per factory: the seven Amount factories use Option09 to Option15 in order,
    /// Quantity uses Option16 to 19, Measurement2 uses 20 and 21, Quantity4 uses 22 and 23, and
    /// Quantity3 uses 24 to 26.
    /// </summary>
    public static Amount CreateHzmFirst(double value)
    {
        return new Amount(value, TagKind.Option09);
    }

    public static Amount CreateHzmSecond(double value)
    {
        return new Amount(value, TagKind.Option10);
    }

    public static Amount CreateHzmThird(double value)
    {
        return new Amount(value, TagKind.Option11);
    }

    public static Amount CreateHzmFourth(double value)
    {
        return new Amount(value, TagKind.Option12);
    }

    public static Amount CreateHzmFifth(double value)
    {
        return new Amount(value, TagKind.Option13);
    }

    public static Amount CreateHzmSixth(double value)
    {
        return new Amount(value, TagKind.Option14);
    }

    public static Amount CreateHzmSeventh(double value)
    {
        return new Amount(value, TagKind.Option15);
    }

    public static Quantity CreateAaoqFirst(double value)
    {
        return new Quantity(value, TagKind.Option16);
    }

    public static Quantity CreateAaoqSecond(double value)
    {
        return new Quantity(value, TagKind.Option17);
    }

    public static Quantity CreateAaoqThird(double value)
    {
        return new Quantity(value, TagKind.Option18);
    }

    public static Quantity CreateAaoqFourth(double value)
    {
        return new Quantity(value, TagKind.Option19);
    }

    public static Measurement2 CreateNmlFirst(double value)
    {
        return new Measurement2(value, TagKind.Option20);
    }

    public static Measurement2 CreateNmlSecond(double value)
    {
        return new Measurement2(value, TagKind.Option21);
    }

    public static Quantity4 CreateMuwFirst(double value)
    {
        return new Quantity4(value, TagKind.Option22);
    }

    public static Quantity4 CreateMuwSecond(double value)
    {
        return new Quantity4(value, TagKind.Option23);
    }

    public static Quantity3 CreateFivFirst(double value)
    {
        return new Quantity3(value, TagKind.Option24);
    }

    public static Quantity3 CreateFivSecond(double value)
    {
        return new Quantity3(value, TagKind.Option25);
    }

    public static Quantity3 CreateFivThird(double value)
    {
        return new Quantity3(value, TagKind.Option26);
    }

    /// <summary>
    /// Holds one TagKind that can be read and replaced; a new holder starts at default(TagKind).
    /// </summary>
    internal class ValueHolder
    {
        private TagKind value;

        public TagKind Value()
        {
            return this.value;
        }

        public void SetValue(TagKind value)
        {
            this.value = value;
        }
    }
}
