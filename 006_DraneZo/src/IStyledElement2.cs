/// <summary>
/// Broad contract for an editable styled element that sits in a tree. It holds font, text and link
/// data, creates child elements of several shapes, and manages named styles and a brush. It also
/// exposes position, size, rotation and flip state, along with flags such as bold, visible, locked
/// and selected. Children are handled as sws values, while the parent and top element are
/// TextAlignment values.
/// </summary>
internal interface IStyledElement2
{
  string GetFontName();
  void SetFontName(string fontName);
  string GetText();
  void SetText(string text);
  string GetLink();
  void SetLink(string link);
  void AddChild(TextAlignment child);
  /// <summary>
  /// These factory methods each return an sws element built from geometry or size arguments and an
  /// rvn style.
  /// </summary>
  sws CreateMatrixElement(float m11, float m12, float m21, float m22, float dx, float dy, rvn style);
  sws CreateTextElement(float size, rvn style, bool isInline);
  sws CreateImageElement(float width, float height, rvn style, bool keepRatio);
  sws CreateStringElement(float x, float y, string text, rvn style);
  void AddStyle(string name, rvn style);
  /// <summary>
  /// There are two label overloads: one places the text at an explicit position, the other takes
  /// only the text and an ldr format.
  /// </summary>
  sws CreateLabelElement(string text, float x, float y, ldr format);
  sws CreateLabelElement(string text, ldr format);
  /// <summary>
  /// The shape overloads take either a point and a radius, or a point with a width and height.
  /// </summary>
  sws CreateShapeElement(float x, float y, float radius);
  sws CreateShapeElement(float x, float y, float width, float height);
  void ApplyBrush(brx.bry brushKind);
  void SetFormat(fep format);
  void SetChildren(System.Collections.Generic.List<sws> children);
  /// <summary>
  /// InsertChild places a child relative to a position of type se; the selection and lookup methods
  /// after it choose an sws element from candidates or by name.
  /// </summary>
  sws InsertChild(se position, sws child);
  sws SelectChild(System.Collections.Generic.IList<sws> candidates);
  sws FindChildIndex(System.Collections.Generic.IList<sws> candidates);
  sws FindChildByName(string name);
  void RemoveChild(sws child);
  rvn GetStyleByName(string name);
  System.Collections.Generic.IDictionary<string, rvn> GetStyles();
  brx GetBrush();
  brx.bry GetBrushKind();
  bxs GetCenter();
  int GetIndex();
  void SetIndex(int index);
  System.Collections.Generic.List<sws> GetChildren();
  xfh GetAlignment();
  int GetCount();
  oq GetColor();
  float GetFontSize();
  System.Drawing.FontStyle GetFontStyle();
  void ResetLayout();
  /// <summary>
  /// Each font-style flag follows the same getter and setter pattern. Locking also offers Lock and
  /// Unlock alongside SetLocked.
  /// </summary>
  bool IsBold();
  void SetBold(bool value);
  bool IsItalic();
  void SetItalic(bool value);
  bool IsUnderline();
  void SetUnderline(bool value);
  bool IsStrikeout();
  void SetStrikeout(bool value);
  bool IsVisible();
  void SetVisible(bool value);
  bool IsEnabled();
  void SetEnabled(bool value);
  bool IsLocked();
  bool IsSelected();
  void SetSelected(bool value);
  void ToggleSelection();
  void SetLocked(bool value);
  void Lock();
  void Unlock();
  void SetPosition(float x, float y, bool relative);
  TextAlignment GetParent();
  brx GetOwnerBrush();
  void Rotate();
  void Flip();
  TextAlignment GetTopElement();
  void SetTopElement(TextAlignment element);
  void SetFlipped(bool value);
  rvn GetBorder();
  void SetBorder(rvn border);
  void SetLevel(int level, bool recursive);
  /// <summary>
  /// Begin and End come as a pair, and IsInUpdate reports the update state between them.
  /// </summary>
  void Begin();
  void End();
  bool IsInUpdate();
  void AddFrame(mqu frame);
  void RemoveFrame(mqu frame);
  System.Collections.Generic.IList<sws> GetElements();
  void Clear();
  float GetWidth();
  void SetWidth(float value);
  float GetHeight();
  float GetX();
  void SetX(float value);
  float GetY();
  void SetY(float value);
  float GetFloatByName(string name);
  void SetFloatByName(string name, float value);
  bool IsClosed();
  void SetClosed(bool value);
  bxs GetStartPoint();
  void SetStartPoint(bxs point);
  bxs GetEndPoint();
  void SetEndPoint(bxs point);
  /// <summary>
  /// Size, origin and start and end points are exposed as SizeF and bxs values, next to the scalar
  /// width, height, x and y accessors.
  /// </summary>
  System.Drawing.SizeF GetSize2D();
  void SetSize2D(System.Drawing.SizeF size);
  bxs GetOrigin();
  bool IsFilled();
  void SetFilled(bool value);
  System.Drawing.FontStyle GetStyleFlags();
  void SetStyleFlags(System.Drawing.FontStyle flags);
  void SetNamedFlag(string name, bool value);
  void SetNamedValue(float value, bool relative);
  void SetScale(float scale);
  void SetFontStyleFlag(System.Drawing.FontStyle flag, bool value);
  void SetName(string name);
  void Reset();
  void SetDirty(bool value);
  void RemoveChildElement(sws child);
  /// <summary>
  /// Commit, Rollback and Flush sit beside SetDirty and GetState in the element's edit-state
  /// members.
  /// </summary>
  void Commit();
  void Rollback();
  void Flush();
  dkv GetState();
  bool IsReadOnly();
  void SetReadOnly(bool value);
  void SetOpacity(float opacity, bool recursive);
  void SetRotation(float angle);
  void Normalize();
  float GetLeft();
  float GetTop();
  float GetRight();
  void SetPageSettings(auq settings);
  ovt GetMargin();
  void SetMargin(ovt margin);
  bool IsEmpty();
  bool HasStartPoint(bxs point);
  bool IsHorizontal();
  void SetHorizontal(bool value);
  kqg GetFirstPoint();
  kqg GetLastPoint();
  bool IsRotated();
  void SetRotated(bool value);
  bool IsScaled();
  void SetScaled(bool value);
  void Validate();
  void Refresh();
  System.Collections.Generic.List<sws> FindElementsByName(string name, bxs point);
  wfl GetDefaultStyle();
  void SetDefaultStyle(wfl style);
}
