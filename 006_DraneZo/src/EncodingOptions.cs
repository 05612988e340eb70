/*
 * Holds a primary kind, a secondary kind and an attachment, set through the two-byte constructor
 * or the setters. GetTables reports all three as named entries for the IBlockProvider contract.
 */
using System.Collections.Generic;

internal sealed partial class EncodingOptions : IBlockProvider
{
  private TertiaryChild attachment;
  /// <summary>
  /// Both kinds start at Default, and the byte constructor keeps Default for any byte it does not
  /// map.
  /// </summary>
  private EncodingOptions.PrimaryKind primaryKind = EncodingOptions.PrimaryKind.Default;
  private EncodingOptions.SecondaryKind secondaryKind = EncodingOptions.SecondaryKind.Default;

  internal EncodingOptions()
  {
  }

  /// <summary>
  /// cmd3 maps 0 to 5 onto primaryKind and cmd4 maps 0 to 5 onto secondaryKind. For example (4, 2)
  /// gives Round and ClipEO_UTF, while (9, 1) leaves the primary kind at Default and gives
  /// NonZero_UTF. The attachment stays null either way.
  /// </summary>
  internal EncodingOptions(byte cmd3, byte cmd4)
  {
    switch (cmd3)
    {
      case 0:
        this.primaryKind = EncodingOptions.PrimaryKind.Miter;
        break;
      case 1:
        this.primaryKind = EncodingOptions.PrimaryKind.Bevel;
        break;
      case 2:
        this.primaryKind = EncodingOptions.PrimaryKind.TopDiagonal;
        break;
      case 3:
        this.primaryKind = EncodingOptions.PrimaryKind.TopTriangle;
        break;
      case 4:
        this.primaryKind = EncodingOptions.PrimaryKind.Round;
        break;
      case 5:
        this.primaryKind = EncodingOptions.PrimaryKind.Square;
        break;
    }
    switch (cmd4)
    {
      case 0:
        this.secondaryKind = EncodingOptions.SecondaryKind.Non_UTF;
        break;
      case 1:
        this.secondaryKind = EncodingOptions.SecondaryKind.NonZero_UTF;
        break;
      case 2:
        this.secondaryKind = EncodingOptions.SecondaryKind.ClipEO_UTF;
        break;
      case 3:
        this.secondaryKind = EncodingOptions.SecondaryKind.ClipNZ_UTF;
        break;
      case 4:
        this.secondaryKind = EncodingOptions.SecondaryKind.IntersectEO_UTF;
        break;
      case 5:
        this.secondaryKind = EncodingOptions.SecondaryKind.IntersectFill;
        break;
    }
  }

  internal EncodingOptions.PrimaryKind GetPrimaryKind()
  {
    return this.primaryKind;
  }

  internal void SetPrimaryKind(EncodingOptions.PrimaryKind value) => this.primaryKind = value;

  internal TertiaryChild GetAttachment()
  {
    return this.attachment;
  }

  internal void SetAttachment(TertiaryChild value) => this.attachment = value;

  /// <summary>
  /// Returns three entries in a fixed order: the primary kind converted by oif.duaj, the secondary
  /// kind converted by ezb.blii, then the attachment. The attachment is still null unless
  /// SetAttachment has been called.
  /// </summary>
  public QualifiedName2[] GetTables()
  {
    List<QualifiedName2> local1 = new List<QualifiedName2>()
    {
      new QualifiedName2(StringTable5.Lookup(-844727135), (INamed2) oif.duaj(this.primaryKind)),
      new QualifiedName2(StringTable5.Lookup(-844727196), (INamed2) ezb.blii(this.secondaryKind)),
      new QualifiedName2(StringTable5.Lookup(-844725024), (INamed2) this.attachment)
    };
    return local1.ToArray();
  }

  /// <summary>
  /// Has no child nodes; each call returns a new empty array.
  /// </summary>
  public ChildNode[] GetGlyphs() => new ChildNode[0];
}
