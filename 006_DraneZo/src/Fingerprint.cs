/*
 * A value type whose key is the three constructor longs written in decimal and joined; for
 * example, 1, 2 and 3 give "123". Equals and Combine box their arguments and pass them, with a
 * selector string and ScriptHost3's resource stream, to ScriptHost3's engine, then return the
 * engine's result.
 */
using System.IO;

#nullable disable
internal struct Fingerprint
{
  private string key;

  private Fingerprint(
    long first = 791978294487413541,
    long second = 1926967048085180980,
    long third = 4002483019205404434)
  {
    this.key = first.ToString() + second.ToString() + third.ToString();
  }

  public override bool Equals(object a)
  {
    object[] paramList = new object[2]
    {
      (object) this,
      a
    };
    ScriptEngine engine = ScriptHost3.GetEngine();
    Stream stream = ScriptHost3.GetResourceStream();
    try
    {
      return (bool) engine.acmn(stream, "\\&-&\"`Pfgo", paramList);
    }
    finally
    {
      // The boxed first argument is copied back into this instance, so any change the engine made
      // to it is kept, even when the call throws.
      this = (Fingerprint) paramList[0];
    }
  }

  private static Fingerprint Combine(Fingerprint a, int b, Fingerprint c, string d, Fingerprint e, bool f)
  {
    object[] paramList = new object[6]
    {
      (object) a,
      (object) b,
      (object) c,
      (object) d,
      (object) e,
      (object) f
    };
    Fingerprint result = (Fingerprint) ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "K>POC`Pfgm", paramList);
    return result;
  }
}
