internal sealed partial class mmz : qyw
{
    static mmz()
    {
      // Creates the shared tcs instance once, before the type is first used.
      mmz.dbfq = new tcs();
    }
}
