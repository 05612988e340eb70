/// <summary>
/// Overrides ObjectBase's create and invoke hooks for the single identifier 589990625. For it,
/// CreateObject returns a ProxyObject bound to this provider, and InvokeObject returns BuildName, a
/// concatenation of eleven StringTable entries. Every other identifier goes to the base class, and
/// the Initialize call in the constructor does nothing.
/// </summary>
internal sealed class DefaultProvider : ObjectBase
{
    public DefaultProvider()
    {
        Initialize(this);
    }

    protected static void Initialize(DefaultProvider A_0)
    {
    }

    public string BuildName() => 
        StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringTable.bbaj(1815883554), StringTable.bbaj(1815879408)), StringTable.bbaj(1815878702)), StringTable.bbaj(1815881276)), StringTable.bbaj(1815878887)), StringTable.bbaj(1815881408)), StringTable.bbaj(1815881427)), StringTable.bbaj(1815878852)), StringTable.bbaj(1815881392)), StringTable.bbaj(1815883627)), StringTable.bbaj(1815878816));

    public override object CreateObject(string A_0, int A_1, bool A_2, bool A_3, bool A_4)
    {
        int num1 = A_1;
        if (num1 == 589990625)
        {
            return new ProxyObject(this, StringTable.bbaj(1815880960), 589990625);
        }
        return base.CreateObject(A_0, A_1, A_2, A_3, A_4);
    }

    public override object InvokeObject(string A_0, int A_1, object[] A_2)
    {
        int num1 = A_1;
        if (num1 == 589990625)
        {
            return this.BuildName();
        }
        return base.InvokeObject(A_0, A_1, A_2);
    }
}
