/*
 * Holds no state of its own and only forwards calls to the object that LicenseLoader.c() returns,
 * always passing LicenseLoader.sr() first, either with an argument array or with a string and a
 * null array.
 */
namespace GalnoRas.Markdown
{
    public class Metered
    {
        public Metered()
        {
        }

        public void SetMeteredKey(string publicKey, string privateKey)
        {
            object[] a = new object[3];
            a[0] = this;
            a[1] = publicKey;
            a[2] = privateKey;
            LicenseLoader.c().bie(LicenseLoader.sr(), "", a);
        }

        public static decimal GetConsumptionQuantity()
        {
            decimal r = 0;
            object[] p = null;
            // The unboxing cast needs chv to return a boxed decimal: any other type throws
            // InvalidCastException, and null throws NullReferenceException.
            r = ((decimal)LicenseLoader.c().chv(LicenseLoader.sr(), "%T-,&<)lso", p));
            decimal s = r;
            return s;
        }

        public static decimal GetConsumptionCredit()
        {
            decimal r = 0;
            object[] p = null;
            r = ((decimal)LicenseLoader.c().chv(LicenseLoader.sr(), "S5E0_<)lso", p));
            decimal s = r;
            return s;
        }
    }
}
