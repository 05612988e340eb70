/// <summary>
/// Wraps license state whose work is done by dispatching calls through DynamicInvoker. Every member
/// builds an object array of its arguments, usually including this. It then passes the array to the
/// invoker from btjg, together with the stream from btje and a fixed key string. aejh returns a
/// value that is cast to the member's return type, and aeck returns nothing. The constructor loads
/// the private fields by reference first, and only then runs the second dispatched step with the
/// instance.
/// </summary>
internal sealed class LicenseProxy
{
  /// <summary>
  /// GetInstance returns this field directly, so it is null until assigned.
  /// </summary>
  internal static LicenseProxy instance;
  private qyv state;
  private string firstText;
  private string secondText;
  private string thirdText;
  private bool flag;
  private int firstCount;
  private int secondCount;

  public LicenseProxy()
  {
    // Order matters: the ref load fills state, thirdText and both counts before InitializeState
    // sends this instance to the invoker.
    LicenseProxy.LoadState(ref this.state, ref this.thirdText, ref this.firstCount, ref this.secondCount);
    this.InitializeState();
  }

  static LicenseProxy()
  {
    // Runs one argument-free dispatched call before the type is first used. An exception here
    // makes the type unusable for the rest of the process.
    Invoker invoker = DynamicInvoker.btjg();
    System.IO.Stream stream = DynamicInvoker.btje();
    invoker.aeck(stream, "`5':-`Pff<", (object[]) null);
  }

  public static LicenseProxy GetInstance() => LicenseProxy.instance;

  private static void ApplyInstance(LicenseProxy proxy)
  {
    object[] args = new object[1] { (object) proxy };
    DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "*PfS0`Pff<", args);
  }

  internal bool CheckLicense(string first, string second)
  {
    object[] args = new object[3] { (object) this, (object) first, (object) second };
    // The boxed result is unboxed to bool. A null result throws NullReferenceException, and a
    // result of another type throws InvalidCastException. The decimal and reference-typed members
    // cast their results in the same way.
    return (bool) DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "Qb^MU`Pff:", args);
  }

  internal void RefreshLicense()
  {
    object[] args = new object[1] { (object) this };
    DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "mD-WV`Pff0", args);
  }

  internal static zuj LoadLicenseData()
  {
    return (zuj) DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "/\\o9@`PffB", (object[]) null);
  }

  internal ogj GetLicenseHandle()
  {
    object[] args = new object[1] { (object) this };
    return (ogj) DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "A&-\"!`Pfe%", args);
  }

  internal static zuj LoadLicenseInfo()
  {
    return (zuj) DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "Y/%rl`Pfe$", (object[]) null);
  }

  internal static void ResetLicense()
  {
    Invoker invoker = DynamicInvoker.btjg();
    System.IO.Stream stream = DynamicInvoker.btje();
    invoker.aeck(stream, "[(sSr`Pff<", (object[]) null);
  }

  internal decimal GetLicenseAmount()
  {
    object[] args = new object[1] { (object) this };
    return (decimal) DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "$GaQr`Pfe\"", args);
  }

  internal decimal GetLicenseLimit()
  {
    object[] args = new object[1] { (object) this };
    return (decimal) DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "5JY1R`Pfe#", args);
  }

  internal void SaveLicense()
  {
    object[] args = new object[1] { (object) this };
    DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "OMJcN`Pff8", args);
  }

  private static bool ValidateEntry(bql entry)
  {
    object[] args = new object[1] { (object) entry };
    return (bool) DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "ot\\J^`Pfe!", args);
  }

  internal string GetLicenseText()
  {
    object[] args = new object[1] { (object) this };
    return (string) DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "6,:CT`Pfe!", args);
  }

  internal jtd GetLicenseDetails()
  {
    object[] args = new object[1] { (object) this };
    return (jtd) DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "ZbXJq`Pfds", args);
  }

  private static void LoadState(ref qyv stateValue, ref string text, ref int first, ref int second)
  {
    object[] objArray = new object[4]
    {
      (object) stateValue,
      (object) text,
      (object) first,
      (object) second
    };
    Invoker invoker = DynamicInvoker.btjg();
    System.IO.Stream stream = DynamicInvoker.btje();
    // The invoked code may replace slots in the array, and that is how values come back to the ref
    // parameters.
    try
    {
      invoker.aeck(stream, "ot\\J^`Pff&", objArray);
    }
    finally
    {
      // Running in finally copies the slots back even if the call throws. Unboxing a null or
      // mistyped slot here, for example slot 2 to int, throws and replaces the original exception.
      stateValue = (qyv) objArray[0];
      text = (string) objArray[1];
      first = (int) objArray[2];
      second = (int) objArray[3];
    }
  }

  private void InitializeState()
  {
    object[] args = new object[1] { (object) this };
    DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), ",f%=7`Pff$", args);
  }
}
