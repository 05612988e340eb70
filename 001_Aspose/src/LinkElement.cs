/*
 * A drawable link node that writes its link data through a PdfWriter2. It writes either a
 * reference to a target set after construction, or an inline entry holding its identifier.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class LinkElement : DrawableNode
{
  private bool hasDerivedName;
  private string identifier;
  private PositionedInfo target;

  internal LinkElement(BlockStore store, RectangleF bounds, string identifier, bool hasDerivedName)
    : base(store, bounds)
  {
    // Checks that a derived identifier starts with an int and two floats joined by underscores.
    // The parsed values are discarded and failures are only reported, so construction still
    // succeeds.
    if (hasDerivedName)
    {
      string[] parts = identifier.Split('_');
      if (parts.Length >= 3)
      {
        try
        {
          int.Parse(parts[0]);
          float.Parse(parts[1]);
          float.Parse(parts[2]);
        }
        catch (Exception ex)
        {
          ExceptionFormatter.ReportException(ex);
        }
      }
    }
    this.identifier = identifier;
    this.hasDerivedName = hasDerivedName;
  }

  internal override void Render(PdfWriter2 writer)
  {
    if (!byzq.avod().asdx())
      writer.tgi(StringTable.xjd(-301289963), StringTable.xjd(-301289981));
    if (this.hasDerivedName)
    {
      // A derived link without a target writes nothing further.
      if (this.target == null)
        return;
      writer.tgi(StringTable.xjd(-301289876), this.target.byzw());
    }
    else
    {
      writer.tgi(StringTable.xjd(-301289876));
      writer.tgl();
      writer.tgi(StringTable.xjd(-301245151), StringTable.xjd(-301289893));
      writer.tgi(StringTable.xjd(-301246832), StringTable.xjd(-301289899));
      // The string written as a value on the previous call is reused here as the key for the
      // identifier.
      writer.tgk(StringTable.xjd(-301289899), this.identifier);
      writer.tgm();
    }
  }

  internal PositionedInfo GetTarget() => this.target;

  internal void SetTarget(PositionedInfo target) => this.target = target;

  internal string GetIdentifier() => this.identifier;

  internal void SetIdentifier(string identifier) => this.identifier = identifier;

  internal bool HasDerivedName() => this.hasDerivedName;

  [SpecialName]
  internal override fyj Kind() => fyj.Link;
}
