/*
 * Base for option actions that settle their address once, during construction, and keep their
 * parent as a ControlItem. The constructor looks up one attribute through the base class's cqmi
 * map. When that attribute is absent or an empty string, the subclass's GetPrimaryName supplies
 * the address, and it runs before any derived constructor body. Subclasses also supply a secondary
 * name and build regions from a rectangle.
 */
using System;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Windows.Forms;

internal abstract class ProcessOptions : ActionBase3 {
  #region .ctor
  public ProcessOptions(ActionBase3 parent, AttributeMap attributes, string name) : base(parent, attributes, name) {
    if (base.cqmi.ghnr(StringTable5.Lookup(-844729913)) == null)
      this.SetAddress(GetPrimaryName());
    else if (object.Equals(base.cqmi[StringTable5.Lookup(-844729913)], string.Empty))
      this.SetAddress(GetPrimaryName());
    else {
      // The as cast leaves the address null when the attribute value is not a string.
      this.SetAddress(base.cqmi[StringTable5.Lookup(-844729913)] as string);
      if (this.IsKnownAddress(this.GetAddress()))
        string.Equals(this.GetAddress(), this.GetPrimaryName());
    }
    string.Equals(parent.__n515fe23f9c07c9aa8e58173e(), StringTable5.Lookup(-844730022));
    // This cast throws InvalidCastException unless the parent is a ControlItem.
    this.control = (ControlItem)parent;
  }
  #endregion .ctor

  public override bool IsReady() {
    return true;
  }

  public abstract string GetPrimaryName();

  public abstract string GetSecondaryName();

  public abstract GeometryDescriptor CreateRegion(int x, int y, int width, int height);

  public virtual ControlItem GetControl() {
    return this.control;
  }

  public virtual string GetAddress() {
    return this.address;
  }

  public virtual bool IsKnownAddress(string value) {
    return string.Equals(value, StringTable5.Lookup(-844677154)) || string.Equals(value, StringTable5.Lookup(-844703864)) || string.Equals(value, StringTable5.Lookup(-844703839)) || string.Equals(value, StringTable5.Lookup(-844677130)) || string.Equals(value, StringTable5.Lookup(-844659986)) || string.Equals(value, StringTable5.Lookup(-844727231));
  }

  #region field
  private ControlItem control;
  private string address;
  #endregion field

  private void SetAddress(string value) {
    this.address = value;
  }
}
