/*
 * Describes a font: kind, editable label, title and description, flags, locale tables, metrics,
 * encoding and parent file; CreateCopy makes an ElementBase5 for a given format.
 */
using System.Drawing.Imaging;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Text;
internal interface IFontDescriptor
{
FontFormat2 GetKind();
string GetLabel();
void SetLabel(string label);
ColumnFlags GetFlags();
string GetTitle();
void SetTitle(string title);
string GetDescription();
void SetDescription(string description);
LocaleTable GetLocales();
LocaleTable GetSize();
int GetIndex();
FontMetrics4 GetFormat();
IHandleTable GetEncoding();
IFileSystem AsHost();
FontFile3 GetParent();
ISaveable AsContainer();
ElementBase5 CreateCopy(FontFormat2 format);
}
