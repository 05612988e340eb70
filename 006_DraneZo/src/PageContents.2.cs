/*
 * Wraps a page dictionary and caches what is derived from it: media box, font resources,
 * operators, content parser and Resources are each built on first request and then reused. The
 * constructor builds a dictionary holding a name and five numeric entries set to 1. It wraps that
 * dictionary in a FlateDecode stream with an empty body and installs an indirect reference to it
 * as the content stream returned by GetRootObject.
 */
using System;
using System.Drawing.Drawing2D;
internal sealed class PageContents:ContentObjectBase,IPageContentHolder,IDisposable
{private IBoxSpacing mediaBox;
private IContainerNode contentParser;
private IVariantCollection fontSet;
private DraneZo.OperatorCollection operators;
private DraneZo.Resources resources;
private bool isReleased;
public PageContents(ISceneNode owner):base(owner)
{IAttributeTable dictionary=PdfObjectBuilder.CreateDictionary(owner);
dictionary.AddItem(StringTable3.GetString(561393770),PdfObjectBuilder.CreateName(StringTable3.GetString(561022651)));
dictionary.AddItem(StringTable3.GetString(561106247),PdfObjectBuilder.CreateNumber(1));
dictionary.AddItem(StringTable3.GetString(561271847),PdfObjectBuilder.CreateNumber(1));
dictionary.AddItem(StringTable3.GetString(561106367),PdfObjectBuilder.CreateNumber(1));
dictionary.AddItem(StringTable3.GetString(561106307),PdfObjectBuilder.CreateNumber(1));
dictionary.AddItem(StringTable3.GetString(561106327),PdfObjectBuilder.CreateNumber(1));
MetadataStream stream=PdfObjectBuilder.CreateStream(FilterProvider.GetFilter(FilterKind.FlateDecode),dictionary,new byte[0]);
IKeyedSequence reference=PdfObjectBuilder.CreateIndirect(owner,stream);
SetContentStream(reference);}
/// <summary>
/// Casts a numeric entry to the enum, so on a freshly built page this gives the value 1 set in the
/// constructor.
/// </summary>
public Rotation2 GetRotation()
{return (Rotation2)GetDictionary().GetItem(StringTable3.GetString(561271847)).AsNumber().AsInt32();}
public BlendKind GetBlendMode()
{return (BlendKind)GetDictionary().GetItem(StringTable3.GetString(561106367)).AsNumber().AsInt32();}
public IBoxSpacing GetMediaBox()
{if(mediaBox==null)
{IBatchCollection values=GetDictionary().GetItem(StringTable3.GetString(561106318)).AsArray();
mediaBox=PdfObjectBuilder.CreateRectangle(values);}
return mediaBox;}
public double GetWidth()
{double width=GetMediaBox().GetBottom()-GetMediaBox().GetTop();
return width;}
public double GetHeight()
{double height=GetMediaBox().GetLeft()-GetMediaBox().GetRight();
return height;}
/// <summary>
/// Both checks must pass: with width 100 and height 50, left 301 and right 151 give true, but left
/// 300 gives false.
/// </summary>
public bool IsExtremeAspectRatio()
{if(GetLeftBox().AsDouble()>GetWidth()*3)
{return GetRightBox().AsDouble()>GetHeight()*3;}
return false;}
public INumericValue GetLeftBox()
{return GetDictionary().GetItem(StringTable3.GetString(561106307)).AsNumber();}
public INumericValue GetRightBox()
{return GetDictionary().GetItem(StringTable3.GetString(561106327)).AsNumber();}
public IVariantCollection GetFontSet()
{if(fontSet!=null)
{return fontSet;}
// When AsDictionary returns null, an empty dictionary owned by this page backs the resources
// instead.
IAttributeTable fontTable=GetDictionary().GetItem(StringTable3.GetString(561112791)).AsDictionary();
if(fontTable!=null)
{fontSet=PdfObjectBuilder.CreateResources(fontTable);}
else
{ISceneNode node=this;
fontSet=PdfObjectBuilder.CreateResources(PdfObjectBuilder.CreateDictionary(node));}
return fontSet;}
public IKeyedSequence GetRootObject()
{return (IKeyedSequence)GetContentStream();}
public DraneZo.OperatorCollection Contents
{get
{if(operators==null)
{operators=new DraneZo.OperatorCollection(this,this);}
return operators;}}
/// <summary>
/// The rotation flag is read only when the parser is first created, so a later change to the
/// rotation entry does not reach the cached parser.
/// </summary>
public IContainerNode GetContentParser()
{if(contentParser==null)
{contentParser=PdfObjectBuilder.CreateContentParser(GetRootObject(),GetFontSet(),GetRotation()==Rotation2.Rotate180);}
return contentParser;}
/// <summary>
/// Unlike GetResources, this creates resources only when the dictionary has that key, and otherwise
/// returns the field as it stands, which may be null.
/// </summary>
public DraneZo.Resources Resources{get
{PageContents contents=this;
if(contents.resources==null&&GetDictionary().ContainsKey(StringTable3.GetString(561112791)))
{GetResources();}
return resources;}}
public DraneZo.Resources GetResources()
{if(resources==null)
{resources=DraneZo.Resources.Create(this);}
return resources;}
/// <summary>
/// Disposes only an operator collection that has already been built, without calling Contents to
/// create one.
/// </summary>
public void Dispose()
{PageContents contents=this;
if(contents.operators!=null)
{Contents.Dispose();}}}
