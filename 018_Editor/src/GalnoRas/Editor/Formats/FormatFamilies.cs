/*
 * Defines the closed set of format families as seven public static readonly instances with ids 1
 * through 7, each named after its own field through nameof. The constructor is private, so no
 * other instances can exist, and GetAll<FormatFamilies> finds these fields by reflection.
 */
using GalnoRas.Editor.Formats.Abstraction;

namespace GalnoRas.Editor.Formats
{
  public class FormatFamilies : FormatFamilyBase
  {
    FormatFamilies(int id, string name) : base(id, name)
    {
    }

    /// <summary>
    /// Any public static field added here joins the set that GetAll returns and must be a
    /// FormatFamilies, or the cast there fails.
    /// </summary>
    public static readonly FormatFamilies EBook = new FormatFamilies(1, nameof (EBook));
    public static readonly FormatFamilies Email = new FormatFamilies(2, nameof (Email));
    public static readonly FormatFamilies FixedLayout = new FormatFamilies(3, nameof (FixedLayout));
    public static readonly FormatFamilies Presentation = new FormatFamilies(4, nameof (Presentation));
    public static readonly FormatFamilies Spreadsheet = new FormatFamilies(5, nameof (Spreadsheet));
    public static readonly FormatFamilies Textual = new FormatFamilies(6, nameof (Textual));
    public static readonly FormatFamilies WordProcessing = new FormatFamilies(7, nameof (WordProcessing));
  }
}
