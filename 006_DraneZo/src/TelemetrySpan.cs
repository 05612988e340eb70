/*
 * Adapts a System.Diagnostics.Activity to ChainableBuilder. The four string getters return its
 * DisplayName, Id, ParentId and RootId, and each append method returns this so calls can be
 * chained.
 */
using System.Diagnostics;

#nullable disable
internal sealed class TelemetrySpan : ChainableBuilder
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Activity activity;

    public TelemetrySpan(Activity activity) => this.activity = activity;

    public override string GetPrefix() => this.activity.DisplayName;

    public override string GetSuffix() => this.activity.Id;

    public override string GetSeparator() => this.activity.ParentId;

    public override string GetFormat() => this.activity.RootId;

    public override ChainableBuilder AppendPair(string key, string value)
    {
      // AddTag adds the pair even when the key already exists, while SetTag in AppendValue
      // replaces the value, or removes the tag when the value is null.
      this.activity.AddTag(key, value);
      return (ChainableBuilder) this;
    }

    public override ChainableBuilder AppendValue(string key, object value)
    {
      this.activity.SetTag(key, value);
      return (ChainableBuilder) this;
    }

    public override ChainableBuilder AppendName(string name)
    {
      this.activity.AddEvent(new ActivityEvent(name));
      return (ChainableBuilder) this;
    }

    public override ChainableBuilder Reset()
    {
      this.activity.Start();
      return (ChainableBuilder) this;
    }

    public override void Stop() => this.activity.Stop();

    internal Activity GetActivity() => this.activity;

    protected override void DisposeCore(bool disposing)
    {
      if (this.activity != null)
      {
        this.activity.Dispose();
        // The field is set to null so a second dispose skips it; any other member called after
        // that dereferences null.
        this.activity = (Activity) null;
      }
      base.DisposeCore(disposing);
    }
  }
