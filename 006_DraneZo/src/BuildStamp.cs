/*
 * Exposes one build-time string through name-hash dispatch. BuildTimestamp formats the current
 * local time and combines it with lookup-table strings and DebugFlags.csgw into one result. The
 * GetField and InvokeMethod overrides send the single recognised hash to that text and pass every
 * other hash to MemberAccessor.
 */
using System;

internal sealed class BuildStamp : MemberAccessor
{
    public BuildStamp() => BuildStamp.InitializeBase(this);

    protected static void InitializeBase(BuildStamp stamp)
    {
    }

    public string BuildTimestamp()
    {
      // DateTime.Now is read once, so both places that use str1 carry the same formatted time.
      string str1 = DateFormatter.Format(new TimeStamp(DateTime.Now), StringTable5.Lookup(-843953323));
      // Each kuy.cqab call takes the result of the call nested inside it as its first argument, so
      // the pieces are applied innermost first, in the order written.
      return kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(kuy.cqab(StringTable5.Lookup(-843944071), StringTable5.Lookup(-844732047)), StringTable5.Lookup(-843943970)), StringTable5.Lookup(-844731940)), StringTable5.Lookup(-843943957)), StringTable5.Lookup(-844731835)), StringTable5.Lookup(-843944061)), StringTable5.Lookup(-844998953)), StringTable5.Lookup(-843944038)), StringTable5.Lookup(-844731797)), StringTable5.Lookup(-843944010)), DebugFlags.csgw), StringTable5.Lookup(-843945919)), DebugFlags.csgw), StringTable5.Lookup(-843945878)), str1), StringTable5.Lookup(-843945932)), str1), StringTable5.Lookup(-843945729));
    }

    public override object GetField(
      string name,
      int nameHash,
      bool isStatic,
      bool ignoreCase,
      bool throwOnMissing)
    {
      return nameHash == 589990625 ? (object) new PropertyAccessor(this, StringTable5.Lookup(-843715587), 589990625) : base.GetField(name, nameHash, isStatic, ignoreCase, throwOnMissing);
    }

    public override object InvokeMethod(
      string name,
      int nameHash,
      object[] args)
    {
      return nameHash == 589990625 ? (object) this.BuildTimestamp() : base.InvokeMethod(name, nameHash, args);
    }
}
