/// <summary>
/// Editable form of IRenderSettings. It redeclares most inherited getters, keeping their
/// SpecialName marking, and pairs each with a setter of the same type. Key, FontName, Title,
/// Subject, Author, TopMargin, IsVisible and the measuring, reader and entry methods stay
/// read-only. It adds a style name, an enumeration of FontTable3 table entries, a settable
/// CharWriter and EffectKind, and GetTabStop, which returns a double for an int index. MinLevel and
/// MaxLevel setters take nullable shorts, so null is a valid value.
/// </summary>
internal interface IStyleProperties : IRenderSettings {
string GetStyleName();
[System.Runtime.CompilerServices.SpecialName]
IItemList4 Brush();
void SetBrush(IItemList4 p0);
System.Collections.Generic.IEnumerable<FontTable3.TableEntry> GetTableEntries();
[System.Runtime.CompilerServices.SpecialName]
FontStyle3 Pen();
void SetPen(FontStyle3 p0);
[System.Runtime.CompilerServices.SpecialName]
int Width();
void SetWidth(int p0);
[System.Runtime.CompilerServices.SpecialName]
Category2 Alignment();
void SetAlignment(Category2 p0);
[System.Runtime.CompilerServices.SpecialName]
FontFamily2 Decoration();
void SetDecoration(FontFamily2 p0);
[System.Runtime.CompilerServices.SpecialName]
int LeftMargin();
void SetLeftMargin(int p0);
[System.Runtime.CompilerServices.SpecialName]
int RightMargin();
void SetRightMargin(int p0);
[System.Runtime.CompilerServices.SpecialName]
int BottomMargin();
void SetBottomMargin(int p0);
[System.Runtime.CompilerServices.SpecialName]
int Left();
void SetLeft(int p0);
[System.Runtime.CompilerServices.SpecialName]
int Top();
void SetTop(int p0);
[System.Runtime.CompilerServices.SpecialName]
int Right();
void SetRight(int p0);
[System.Runtime.CompilerServices.SpecialName]
int Bottom();
void SetBottom(int p0);
[System.Runtime.CompilerServices.SpecialName]
int Indent();
void SetIndent(int p0);
[System.Runtime.CompilerServices.SpecialName]
int Spacing();
void SetSpacing(int p0);
[System.Runtime.CompilerServices.SpecialName]
int SpaceBefore();
void SetSpaceBefore(int p0);
[System.Runtime.CompilerServices.SpecialName]
int SpaceAfter();
void SetSpaceAfter(int p0);
[System.Runtime.CompilerServices.SpecialName]
int Weight();
void SetWeight(int p0);
[System.Runtime.CompilerServices.SpecialName]
int Size();
void SetSize(int p0);
[System.Runtime.CompilerServices.SpecialName]
int Leading();
void SetLeading(int p0);
[System.Runtime.CompilerServices.SpecialName]
int Kerning();
void SetKerning(int p0);
[System.Runtime.CompilerServices.SpecialName]
float Scale();
void SetScale(float p0);
[System.Runtime.CompilerServices.SpecialName]
bool IsBold();
void SetBold(bool p0);
CharWriter GetCharWriter();
void SetCharWriter(CharWriter p0);
[System.Runtime.CompilerServices.SpecialName]
bool IsItalic();
void SetItalic(bool p0);
[System.Runtime.CompilerServices.SpecialName]
bool IsUnderline();
void SetUnderline(bool p0);
[System.Runtime.CompilerServices.SpecialName]
IStreamSource2 Color();
void SetColor(IStreamSource2 p0);
[System.Runtime.CompilerServices.SpecialName]
byte[] Data();
void SetData(byte[] p0);
[System.Runtime.CompilerServices.SpecialName]
short Level();
void SetLevel(short p0);
[System.Runtime.CompilerServices.SpecialName]
System.Nullable<short> MinLevel();
void SetMinLevel(System.Nullable<short> p0);
[System.Runtime.CompilerServices.SpecialName]
System.Nullable<short> MaxLevel();
void SetMaxLevel(System.Nullable<short> p0);
EffectKind GetEffect();
void SetEffect(EffectKind p0);
double GetTabStop(int p0);
}
