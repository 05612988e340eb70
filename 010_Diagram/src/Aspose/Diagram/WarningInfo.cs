using System.Diagnostics;

namespace Aspose.Diagram
{
 /// <summary> The WarningInfo class <c>WarningInfo</c> represents warning occures while diagram drawing </summary>
 public class WarningInfo
 {
 [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  private WarningType warningType;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  private string description;

  /// <summary> Creates a new WarningInfo.</summary>
  /// <param name="warningType">The type of the warning.</param>
  /// <param name="description">The description of the warning.</param>
  public WarningInfo (WarningType warningType, string description)
  {
   // Both values are fixed at construction, because neither property has a setter.
   this.warningType = warningType;
   this.description = description;
  }
  /// <summary> Gets the WarningType </summary>
  public WarningType WarningType {
   get {
    return warningType;
   }
  }

  /// <summary> Gets the Description  </summary>
  public string Description {
   get {
    return description;
   }
  }
 }
}
