/*
 * Document model contract made of getters for the root, the context, and the header, footer,
 * sidebar, body and margin metrics, plus many dictionary, style and list accessors. Selection,
 * anchor and palette are the only values with setters. Add, Insert, Move, Commit and Clear are the
 * calls that change the model.
 */
using System.Drawing.Drawing2D;
using DraneZo;

internal interface IDocumentModel2
{
  ITimestampHolder GetRoot();

  INodeCollection GetContext();

  IRectangleMetrics GetHeader();

  IRectangleMetrics GetFooter();

  IRectangleMetrics GetSidebar();

  IRectangleMetrics GetBody();

  IRectangleMetrics GetMargin();

  IPdfDictionary GetDictionary();

  IDocumentNode3 GetOwner();

  INumericValue GetStyle();

  IPdfDictionary GetLabel();

  IAttributeMap GetMatrix();

  IItemList2 GetCursor();

  INumericValue GetScale();

  IScriptObject GetSelection();

  void SetSelection(IScriptObject selection);

  IItemList2 GetAnchor();

  void SetAnchor(IItemList2 anchor);

  IPdfDictionary GetName();

  IAttributeMap GetFormat();

  IPdfDictionary GetText();

  INumericValue GetBox();

  IOptionSet GetPosition();

  INumericValue GetRotation();

  IPdfDictionary GetMetadata();

  INamedText GetPalette();

  void SetPalette(INamedText palette);

  INamedText GetTheme();

  IPdfDictionary GetValue();

  INumericValue GetLocale();

  IItemList2 GetItems();

  void Add(ITreeNode2 node);

  /// <summary>
  /// Insert places a node at a given index, while Add takes no position.
  /// </summary>
  void Insert(int index, ITreeNode2 node);

  /// <summary>
  /// Move accepts either raw x and y doubles or a single MovementDelta value.
  /// </summary>
  void Move(double x, double y);

  void Move(MovementDelta delta);

  void Commit();

  void Clear();
}
