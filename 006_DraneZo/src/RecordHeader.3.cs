using System;
using System.Drawing;

/// <summary>
/// Fields are read in a fixed order in Read, so reordering any read shifts every field after it.
/// </summary>
internal sealed class RecordHeader : twe
{
  public int Revision;
  public int Size;
  public byte[] Key;
  public byte[] SecondaryKey;
  public long Position;
  public long Magic;
  public short Left;
  public short Top;
  public short Right;
  public short Bottom;
  public bool HasHeader;
  public bool HasIndex;
  public bool HasTable;
  public bool HasFooter;
  public bool HasPadding;
  public bool IsLocked;
  public bool IsHidden;
  public int Reserved;
  public short Tag;
  public short Version;
  public short Trailer;
  public int Checksum;

  public RecordHeader()
  {
    // Read fills these arrays in place rather than replacing them.
    this.Key = new byte[8];
    this.SecondaryKey = new byte[8];
  }

  public override string Kind() => "VOLUME_MOUNT_POINT";

  public override void Read()
  {
    this.__ndb53b432fe32c9ebab0acc36();
    this.Size = this.cfra.__n7de37f3cb940ee3828665d55();
    // Size is read before Revision, which is the reverse of the declaration order.
    this.Revision = this.cfra.__n7de37f3cb940ee3828665d55();
    this.Position = this.cfra.__na0e48e7f2e834d3aed7c379e();
    this.Magic = this.cfra.__na0e48e7f2e834d3aed7c379e();
    // Bit indices restart at 0 after each of these calls.
    this.cfra.__n61b3276b5c5926e710443c62();
    this.HasHeader = this.cfra.__ndb90d734f854a482cfbb11d2(0);
    this.HasIndex = this.cfra.__ndb90d734f854a482cfbb11d2(1);
    this.HasTable = this.cfra.__ndb90d734f854a482cfbb11d2(2);
    this.HasFooter = this.cfra.__ndb90d734f854a482cfbb11d2(3);
    this.HasPadding = this.cfra.__ndb90d734f854a482cfbb11d2(4);
    this.Checksum = this.cfra.__n7de37f3cb940ee3828665d55();
    this.cfra.__n5e4595bafeb7edf39087d022(this.Key);
    this.cfra.__n5e4595bafeb7edf39087d022(this.SecondaryKey);
    this.Left = this.cfra.__n77fce67b468c94516323377a();
    this.Top = this.cfra.__n77fce67b468c94516323377a();
    this.Right = this.cfra.__n77fce67b468c94516323377a();
    this.Bottom = this.cfra.__n77fce67b468c94516323377a();
    this.cfra.__n61b3276b5c5926e710443c62();
    this.IsLocked = this.cfra.__ndb90d734f854a482cfbb11d2(0);
    this.IsHidden = this.cfra.__ndb90d734f854a482cfbb11d2(1);
    this.Reserved = this.cfra.__n7de37f3cb940ee3828665d55();
    this.Tag = this.cfra.__n77fce67b468c94516323377a();
    this.Version = this.cfra.__n77fce67b468c94516323377a();
    // Versions 0 and 1 pass silently. Any other version is logged to stderr, and reading still
    // continues with Trailer.
    if ((int) this.Version != 1)
    {
      if ((int) this.Version != 0)
        Console.Error.WriteLine("BOOTENTRY.Version is not supported: " + this.Version.ToString());
    }
    this.Trailer = this.cfra.__n77fce67b468c94516323377a();
  }

  public override string ToString()
  {
    var text = string.Concat(
      base.ToString(),
      "\r\n  Signature: ",
      ((int) this.Magic).ToString("x8"),
      twm.ezih(936626124),
      this.Magic == 1594834165L ? "BOCD" : twm.ezih(936626519),
      twm.ezih(936626554));
    text = text + "\r\n  Version: " + this.Version.ToString() + twm.ezih(936672945);
    if ((int) this.Version == 1)
      text += " (1780 and later)";
    else if ((int) this.Version == 0)
      text += " (.NET and 1709 systems)";
    else
      text += " (unknown)";
    text = text + "\r\n  OSImageRect: (" + this.Left.ToString() + "," + this.Top.ToString() + ") - (" + this.Right.ToString() + "," + this.Bottom.ToString() + ")\r\n";
    return text;
  }

  /// <summary>
  /// Width and height come from edge differences, and they are negative when the edges are
  /// reversed. For example, (10,20)-(110,70) gives 100 × 50.
  /// </summary>
  public Rectangle GetBounds() => new Rectangle((int) this.Left, (int) this.Top, (int) this.Right - (int) this.Left, (int) this.Bottom - (int) this.Top);
}
