/// <summary>
/// Read-only settings: key, font name, title, subject and author; brush, pen, width, alignment and
/// decoration; margins, bounds, indent and spacing; weight, size, leading, kerning and scale; bold,
/// italic, underline and visible flags; color, data and a level with optional minimum and maximum.
/// It also measures strings, chars and indices with a float, converts two floats, answers CanRender
/// for a string, creates content readers and returns style entries by index.
/// </summary>
internal interface IRenderSettings {
string Key();
string FontName();
string Title();
string Subject();
string Author();
IItemList4 Brush();
FontStyle3 Pen();
int Width();
Category2 Alignment();
FontFamily2 Decoration();
int LeftMargin();
int RightMargin();
int TopMargin();
int BottomMargin();
int Left();
int Top();
int Right();
int Bottom();
int Indent();
int Spacing();
int SpaceBefore();
int SpaceAfter();
int Weight();
int Size();
int Leading();
int Kerning();
float Scale();
bool IsBold();
bool IsItalic();
bool IsUnderline();
IStreamSource2 Color();
bool IsVisible();
byte[] Data();
short Level();
System.Nullable<short> MinLevel();
System.Nullable<short> MaxLevel();
float MeasureString(string p0, float p1);
float MeasureString(string p0, int p1, int p2, float p3);
float MeasureChar(char p0, float p1);
float MeasureIndex(int p0, float p1);
float Convert(float p0, float p1);
bool CanRender(string p0);
IContentReader CreateReader(bool p0, bool p1);
IContentReader CreateReader(bool p0);
IStyleApplier GetEntry(int p0);
}
