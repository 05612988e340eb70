/*
 * Holds a paged document as an ordered list of pages, each holding elements whose views take the
 * drawing content, and tracks a current page and a current element that most other calls act on. A
 * document is either built empty, with one page and one element of the default 816 by 1056 size,
 * or read from XPS or PDF input through a memory buffer. Page and element numbers are 1-based, and
 * the insert and remove helpers shift the stored current number so it keeps naming the same item,
 * or pick a neighbour when the current item is removed. The Create and Load factories delegate to
 * the current element's view, and the Add and Insert variants also place the result in that view.
 * Saving and drawing first run a marking pass whenever document.ekew() is false.
 */
using System;
using System.Collections.Generic;
using System.IO;

sealed partial class FixedDocument : DocumentBase{public FixedDocument(){
// The order matters: the page list must exist before its first page can be made current, and
// AddElement appends to the current page. Passing true makes the new element current.
watermarks=new Dictionary<PageView,SceneNode>();InitializeNew();document.ekfx(new KeyValuePair<int,PageItem>(1,pages.ehbh()[0]));AddElement(816f,1056f,true);}
public FixedDocument(string path,LoadOptions options){
// The stream is opened with FileMode.Open, so a missing file throws here. It is disposed in the
// finally block even when Load throws.
watermarks=new Dictionary<PageView,SceneNode>();FileStream stream=new FileStream(path,FileMode.Open);try{this.Load(stream,options);}finally{((IDisposable)stream).Dispose();}}
public FixedDocument(Stream input,LoadOptions options){
watermarks=new Dictionary<PageView,SceneNode>();Load(input,options);}
/// <summary>
/// The input is first turned into a package stream held in a MemoryStream, whatever the format. XPS
/// input is handed to AttributeReader.cypn. For PDF input, each parsed item must be an mt, or the
/// call throws with the 1-based item number; for example, a failing third item reports 3. Any other
/// format throws. The buffer is rewound to 0 because writing it left the position at the end, and
/// InitializeFromStream reads from the current position. Page 1 and its element 1 are then made
/// current.
/// </summary>
private void Load(Stream input,LoadOptions options){Stream buffer=new MemoryStream();try{wfw format=options.bncf();switch(format){case wfw.Xps:AttributeReader.cypn(input,buffer);break;case wfw.Pdf:{int index;if(!(new xuq().fxes(input)is cfu source))throw new ArgumentException(StringPool.aabf(-969179159));ksq converter=new ksq(new dck(),new pqd());for(index=0;index<source.azjw();index++){if(!(source[index]is mt item))throw new ArgumentException(string.Format(StringPool.aabf(-969179255),index+1));converter.csul(item);}converter.csum();converter.csuq().__nf792c12d484b8517cb4ebc17(buffer);break;}default:throw new ArgumentException(StringPool.aabf(-969179213));}buffer.Seek(0,SeekOrigin.Begin);this.InitializeFromStream(buffer);document.ekfx(new KeyValuePair<int,PageItem>(1,pages.ehbh()[0]));document.ekfz(new KeyValuePair<int,ElementEntry>(1,document.ekfw().Value.dzkl()[0]));ActivateCurrentPage();}finally{((IDisposable)buffer).Dispose();}}
/// <summary>
/// Used only for a new document; the constructor reads index 0 of the page list straight after, so
/// PageList(document) is expected to start with one page.
/// </summary>
private void InitializeNew(){
package=new PackageFile();document=new Document2(package);pages=new PageList(document);}
/// <summary>
/// Unlike InitializeNew, the page list is built from the package read off the stream.
/// </summary>
private void InitializeFromStream(Stream input){
package=new PackageFile(input);document=new Document2(package);pages=new PageList(package,document);}
/// <summary>
/// Passes this instance and the given state on through emp.bhtb().yuj, keyed by a fixed string; the
/// getter below reads back the same way and casts the result to kvr.
/// </summary>
internal override void __nbe359585d4e01aee59ba0ac4(kvr state){emp.bhtb().yuj(emp.bhtd(),"C23]]DJs@2",new object[]{this,state});}
internal override kvr __n32fa3791b295d8b5706ffd17(){return (kvr)emp.bhtb().yow(emp.bhtd(),"C20>SDJs@2",new object[]{this});}
/// <summary>
/// Activates the current element's view and returns the current page.
/// </summary>
private PageItem ActivateCurrentPage(){
ActivateCurrentView();return document.ekfw().Value;}
/// <summary>
/// Calls cmtu(false) on the current element entry before returning its view, so each caller that
/// changes the current element gets the view that was just activated.
/// </summary>
private PageView ActivateCurrentView(){
document.ekfy().Value.cmtu(false);return document.ekfy().Value.cmtz();}
/// <summary>
/// Numbers run from 1 to the page count. When the page is already current and element 1 is current,
/// nothing changes. Otherwise the page becomes current, its first element is selected, and that
/// view is activated. Selecting a page therefore always resets the element to 1.
/// </summary>
public void SelectPage(int pageNumber){
if(pageNumber<1||pageNumber>pages.ehbh().Count)throw new ArgumentException(string.Format(StringPool.aabf(-969179312),pageNumber));document.ekex(pageNumber);KeyValuePair<int,PageItem>current=document.ekfw();if(current.Key==pageNumber&&document.ekfy().Key==1)return;document.ekfx(new KeyValuePair<int,PageItem>(pageNumber,pages.ehbh()[pageNumber-1]));current=document.ekfw();document.ekfz(new KeyValuePair<int,ElementEntry>(1,current.Value.dzkl()[0]));ActivateCurrentView();}
/// <summary>
/// Checked against the element count of the current page only. If that element is already current,
/// its view is returned without running ActivateCurrentView again.
/// </summary>
public PageView SelectElement(int elementNumber){
KeyValuePair<int,PageItem>current;if(elementNumber<1||elementNumber>(current=document.ekfw()).Value.dzkl().Count)throw new ArgumentException(string.Format(StringPool.aabf(-969179267),elementNumber));document.ekex(elementNumber);if(document.ekfy().Key==elementNumber)return document.ekfy().Value.cmtz();current=document.ekfw();document.ekfz(new KeyValuePair<int,ElementEntry>(elementNumber,current.Value.dzkl()[elementNumber-1]));return ActivateCurrentView();}
internal PageItem GetCurrentPage(){return document.ekfw().Value;}
public int GetCurrentPageNumber(){return document.ekfw().Key;}
public int GetCurrentElementNumber(){return document.ekfy().Key;}
public PageView GetCurrentView(){return document.ekfy().Value.cmtz();}
/// <summary>
/// Returns false when there is no source file to back up, and also on any exception, so the caller
/// never sees a failure here. An old backup is deleted first because File.Move throws when the
/// target exists.
/// </summary>
private bool TryBackupFile(string sourcePath,string backupPath){
try{switch(File.Exists(sourcePath)?1:0){case 0:return false;default:if(File.Exists(backupPath))File.Delete(backupPath);File.Move(sourcePath,backupPath);return true;}}catch(Exception){return false;}}
/// <summary>
/// Deletes whatever was written to the target before moving the backup back in its place.
/// </summary>
private void RestoreFile(string backupPath,string targetPath){
if(File.Exists(targetPath))File.Delete(targetPath);File.Move(backupPath,targetPath);}
/// <summary>
/// The backup path is the directory, the file name and the extension, with pooled strings placed
/// between them. FileMode.Create truncates the target, so on failure the backup is moved back only
/// if one was made. The stack trace goes to standard error before the exception is thrown again.
/// After success, File.Delete on the backup does not throw when no backup exists.
/// </summary>
public void Save(string path){
string backupPath=Path.GetDirectoryName(path)+StringPool.aabf(-969082947)+Path.GetFileNameWithoutExtension(path)+StringPool.aabf(-969179374)+Path.GetExtension(path);bool backedUp=this.TryBackupFile(path,backupPath);try{using(Stream stream=File.Open(path,FileMode.Create)){Save(stream);}}catch(Exception ex){if(backedUp){RestoreFile(backupPath,path);}Console.Error.WriteLine(ex.StackTrace);throw ex;}File.Delete(backupPath);}
/// <summary>
/// When document.ekew() is false, marks are added before writing. The jei writer is run with bnvc
/// and then sends its result to the output stream.
/// </summary>
public void Save(Stream output){
if(!document.ekew())ApplyEvaluationMarks();jei writer=new jei(this,new zm());writer.bnvc();writer.cind().__nf792c12d484b8517cb4ebc17(output);}
/// <summary>
/// The device is prepared, and marks are applied if needed, before bbt renders the document, so
/// drawing and saving show the same content.
/// </summary>
public override void Draw(upn device,qjg options){
PrepareForDrawing(device);new bbt(this,device,options).bnvc();}
internal void PrepareForDrawing(upn device){
device.__nbe359585d4e01aee59ba0ac4(bxue);if(!document.ekew())ApplyEvaluationMarks();}
/// <summary>
/// The pooled-string lookup on source.bfpp() is done before the pages are loaded from the source
/// into this document.
/// </summary>
internal void LoadPages(PackageFile source){
string value=source.bfpp().fqaj(StringPool.aabf(-969232134),StringPool.aabf(-969232063),false);this.pages.ehbi(document,source);}
/// <summary>
/// Adds at most one mark per view; the watermarks map records each marked view so repeated saves or
/// draws add nothing new. The mark is a bold 16-point text node at 10, 20 with a solid fill.
/// </summary>
private void AddEvaluationMark(){
if(watermarks.ContainsKey(GetCurrentView()))return;SceneNode mark=CreateTextNode(StringPool.aabf(-969098321),16f,System.Drawing.FontStyle.Bold,10f,20f,nrp.dirs(this));mark.SetChildren(CreateFill(System.Drawing.Color.FromArgb(255,0,102)));GetCurrentView().cdfh(mark);watermarks.Add(GetCurrentView(),mark);}
/// <summary>
/// This pass selects pages and elements in turn, so afterwards the current page and element are
/// wherever the loop stopped. markCount starts at 1 and is increased after each mark, and the inner
/// loop breaks once it passes 4. Traced: page 1 marks elements 1 to 4, reaching 5; every later page
/// then marks only its first element, since the count is already above 4.
/// </summary>
private void AddEvaluationMarks(){
for(int pageIndex=0,markCount=1;pageIndex<pages.ehbh().Count;pageIndex++){SelectPage(pageIndex+1);for(int elementIndex=0;elementIndex<document.ekfw().Value.dzkl().Count;elementIndex++){SelectElement(elementIndex+1);AddEvaluationMark();if((markCount=markCount+1)>4)break;}}}
/// <summary>
/// eker and ekes bracket the marking pass, and the finally block makes sure ekes runs even if
/// marking throws.
/// </summary>
private void ApplyEvaluationMarks(){document.eker();try{this.AddEvaluationMarks();}finally{document.ekes();}}
internal Document2 GetDocument(){return document;}
public int GetPageCount(){return pages.ehbh().Count;}
public int GetTotalElementCount(){return pages.ehbj();}
public int GetElementCount(){return document.ekfw().Value.dzkl().Count;}
/// <summary>
/// The stored settings are wrapped once in awp and written back through SetCurrentGroup, so later
/// calls find an awp and return that same object. Returns null when nothing is stored.
/// </summary>
public awp GetCurrentGroup(){
bdn settings=document.ekfm(pages);if(settings==null)return null;if(settings is awp)return (awp)settings;settings=new awp(settings);this.SetCurrentGroup((awp)settings);return (awp)settings;}
/// <summary>
/// Stores the settings in the document's map and on the page list itself, which keeps the two in
/// step.
/// </summary>
public void SetCurrentGroup(awp settings){
document.ekfn(pages,settings);pages.daoh(settings);}
/// <summary>
/// Follows the same lazy wrapping as GetCurrentGroup, using ojt for a single page. The page number
/// is 1-based and is not range-checked here, so a bad number fails at the list indexer.
/// </summary>
public ojt GetPageGroup(int pageNumber){
bdn settings=document.ekfm(pages.ehbh()[pageNumber-1]);if(settings==null)return null;if(settings is ojt)return (ojt)settings;settings=new ojt(settings);this.SetPageGroup(pageNumber,(ojt)settings);return (ojt)settings;}
public void SetPageGroup(int pageNumber,ojt settings){
document.ekfn(pages.ehbh()[pageNumber-1],settings);pages.ehbh()[pageNumber-1].daoh(settings);}
/// <summary>
/// Follows the same wrapping pattern with hry, keyed by the element entry at the given 1-based page
/// and element numbers. There is no range check.
/// </summary>
public hry GetElementGroup(int pageNumber,int elementNumber){
bdn settings=document.ekfm(pages.ehbh()[pageNumber-1].dzkl()[elementNumber-1]);if(settings==null)return null;if(settings is hry)return (hry)settings;settings=new hry(settings);this.SetElementGroup(pageNumber,elementNumber,(hry)settings);return (hry)settings;}
public void SetElementGroup(int pageNumber,int elementNumber,hry settings){
document.ekfn(pages.ehbh()[pageNumber-1].dzkl()[elementNumber-1],settings);pages.ehbh()[pageNumber-1].dzkl()[elementNumber-1].daoh(settings);}
/// <summary>
/// Every Add variant goes through here, so content always lands in the current element's view. The
/// view's returned element is cast back to the caller's type.
/// </summary>
private IElement AddToCurrentView(IElement element){
return document.ekfy().Value.cmtz().cdfh(element);}
public qce ConvertShape(qce element){return (qce)this.AddToCurrentView(element);}
public StrokeStyle ConvertShape(StrokeStyle element){return (StrokeStyle)this.AddToCurrentView(element);}
public SceneNode ConvertShape(SceneNode element){return (SceneNode)this.AddToCurrentView(element);}
/// <summary>
/// The Insert variants go through cdfl with a 0-based index within the current view.
/// </summary>
private IElement InsertIntoCurrentView(int index,IElement element){return document.ekfy().Value.cmtz().cdfl(index,element);}
public qce ReplaceShapeAt(int index,qce element){return (qce)this.InsertIntoCurrentView(index,element);}
public StrokeStyle ReplaceShapeAt(int index,StrokeStyle element){return (StrokeStyle)this.InsertIntoCurrentView(index,element);}
public SceneNode ReplaceShapeAt(int index,SceneNode element){return (SceneNode)this.InsertIntoCurrentView(index,element);}
private IElement RemoveFromCurrentView(IElement element){return document.ekfy().Value.cmtz().cdfj(element);}
public IElement RemoveShape(IElement element){return this.RemoveFromCurrentView(element);}
private IElement RemoveFromCurrentViewAt(int index){return document.ekfy().Value.cmtz().cdfn(index);}
public IElement RemoveShapeAt(int index){return this.RemoveFromCurrentViewAt(index);}
/// <summary>
/// Reports the new count to ekex before the page is added. The current page changes only when
/// activate is true, and the current element is left for the caller to set.
/// </summary>
private PageItem AppendPage(PageItem page,bool activate){
document.ekex(pages.ehbh().Count+1);pages.ehbh().Add(page);if(activate)document.ekfx(new KeyValuePair<int,PageItem>(pages.ehbh().Count,page));return page;}
public void AddPage(bool activate){
AddPage(816f,1056f,activate);}
/// <summary>
/// The new page gets one element of the given size. When activate is true, that element also
/// becomes current, so the current page and element match.
/// </summary>
public void AddPage(float width,float height,bool activate){
PageItem page=AppendPage(new PageItem(),activate);ElementEntry entry=new ElementEntry(document);entry.cmtz().ahvg(width);entry.cmtz().ahve(height);page.dzkl().Add(entry);if(activate)document.ekfz(new KeyValuePair<int,ElementEntry>(1,entry));}
private PageItem InsertPageAt(int pageNumber,PageItem page,bool activate){
// pageNumber must already exist, so this inserts before an existing page and cannot append. If the
// current page sits at or after the insert point it moves up by one; for example, current 2 with
// an insert at 2 becomes current 3, on the same page object.
if(pageNumber<1||pageNumber>pages.ehbh().Count)throw new ArgumentException(string.Format(StringPool.aabf(-969179312),pageNumber));document.ekex(pages.ehbh().Count+1);int oldNumber=document.ekfw().Key;int newNumber=oldNumber;if(document.ekfw().Key>=pageNumber)newNumber++;pages.ehbh().Insert(pageNumber-1,page);if(activate)document.ekfx(new KeyValuePair<int,PageItem>(pageNumber,page));else if(newNumber!=oldNumber)document.ekfx(new KeyValuePair<int,PageItem>(newNumber,pages.ehbh()[newNumber-1]));return page;}
public void InsertPage(int pageNumber,bool activate){
InsertPage(pageNumber,816f,1056f,activate);}
public void InsertPage(int pageNumber,float width,float height,bool activate){
// The range is checked here as well as in InsertPageAt. A page is only added after the check
// passes.
if(pageNumber<1||pageNumber>pages.ehbh().Count)throw new ArgumentException(string.Format(StringPool.aabf(-969179312),pageNumber));PageItem page=InsertPageAt(pageNumber,new PageItem(),activate);ElementEntry entry=new ElementEntry(document);entry.cmtz().ahvg(width);entry.cmtz().ahve(height);page.dzkl().Add(entry);if(activate)document.ekfz(new KeyValuePair<int,ElementEntry>(1,entry));}
private PageItem RemovePageAt(int pageNumber,PageItem page){
// The current number drops by one when the current page comes after the removed one, or when it is
// the removed last page. With 5 pages: current 5, remove 2 gives 4; current 5, remove 5 gives 4;
// current 3, remove 3 stays 3, now naming the former page 4. Whenever the number changes or the
// current page was removed, element 1 is selected and its view activated.
document.ekex(pageNumber);int oldNumber=document.ekfw().Key;int newNumber=oldNumber;if(oldNumber>pageNumber||oldNumber==pageNumber&&pageNumber==pages.ehbh().Count)newNumber--;pages.ehbh().Remove(page);if(newNumber!=oldNumber||pageNumber==oldNumber){document.ekfx(new KeyValuePair<int,PageItem>(newNumber,pages.ehbh()[newNumber-1]));document.ekfz(new KeyValuePair<int,ElementEntry>(1,document.ekfw().Value.dzkl()[0]));ActivateCurrentView();}return page;}
public void RemovePage(int pageNumber){
// A document always keeps at least one page, so removing the only page throws before the range
// check.
if(pages.ehbh().Count==1)throw new ArgumentException(StringPool.aabf(-969179353));if(pageNumber<1||pageNumber>pages.ehbh().Count)throw new ArgumentException(string.Format(StringPool.aabf(-969179312),pageNumber));this.RemovePageAt(pageNumber,pages.ehbh()[pageNumber-1]);}
private ElementEntry AppendElement(ElementEntry entry,bool activate){
// Appends to the current page. Only with activate is the current element moved to the new last
// number.
KeyValuePair<int,PageItem>current=document.ekfw();document.ekex(current.Value.dzkl().Count+1);current=document.ekfw();current.Value.dzkl().Add(entry);if(activate)document.ekfz(new KeyValuePair<int,ElementEntry>(current.Value.dzkl().Count,entry));return entry;}
public PageView AddElement(bool activate){return AddElement(816f,1056f,activate);}
public PageView AddElement(float width,float height,bool activate){
ElementEntry entry=new ElementEntry(document);PageView view=this.AppendElement(entry,activate).cmtz();view.ahvg(width);view.ahve(height);return view;}
public PageView AddElement(PageView view,bool activate){
// A view already owned by this document is wrapped in a new entry. Otherwise the view's entry is
// passed through cmue with this document, and that result is appended.
ElementEntry entry=view.cdeq==document?new ElementEntry(document,view):view.ahvc().cmue(document);return this.AppendElement(entry,activate).cmtz();}
public PageView RemoveElement(PageView view){
// A page always keeps at least one element. __n7b0789ec9c708c647ebc6433(false) is called on the
// view before its entry's 1-based position on the current page is looked up and removed.
KeyValuePair<int,PageItem>current=document.ekfw();if(current.Value.dzkl().Count==1)throw new ArgumentException(StringPool.aabf(-969179447));view.__n7b0789ec9c708c647ebc6433(false);current=document.ekfw();return this.RemoveElementAt(current.Value.dzkl().IndexOf(view.ahvc())+1,view.ahvc()).cmtz();}
private ElementEntry InsertElementAt(int elementNumber,ElementEntry entry,bool activate){
// Mirrors InsertPageAt for elements on the current page. A current element at or after the insert
// point shifts up by one; for example, current 3 with an insert at 1 becomes 4, on the same entry.
KeyValuePair<int,PageItem>current;if(elementNumber<1||elementNumber>(current=document.ekfw()).Value.dzkl().Count)throw new ArgumentException(string.Format(StringPool.aabf(-969179267),elementNumber));document.ekex(current.Value.dzkl().Count+1);KeyValuePair<int,ElementEntry>currentElement=document.ekfy();int oldNumber=currentElement.Key;int newNumber=oldNumber;if(oldNumber>=elementNumber)newNumber++;current=document.ekfw();current.Value.dzkl().Insert(elementNumber-1,entry);if(activate)document.ekfz(new KeyValuePair<int,ElementEntry>(elementNumber,entry));else if(newNumber!=oldNumber)document.ekfz(new KeyValuePair<int,ElementEntry>(newNumber,document.ekfw().Value.dzkl()[newNumber-1]));return entry;}
public PageView InsertElement(int elementNumber,bool activate){return this.InsertElement(elementNumber,816f,1056f,activate);}
public PageView InsertElement(int elementNumber,float width,float height,bool activate){
// The range is checked before any entry is made, so a bad number leaves the page unchanged.
KeyValuePair<int,PageItem>current;if(elementNumber<1||elementNumber>(current=document.ekfw()).Value.dzkl().Count)throw new ArgumentException(string.Format(StringPool.aabf(-969179267),elementNumber));PageView view=InsertElementAt(elementNumber,new ElementEntry(document),activate).cmtz();view.ahvg(width);view.ahve(height);return view;}
public PageView InsertElement(int elementNumber,PageView view,bool activate){
// Uses the same ownership test as AddElement(PageView, bool). The range check happens inside
// InsertElementAt.
ElementEntry entry=view.cdeq==document?new ElementEntry(document,view):view.ahvc().cmue(document);return this.InsertElementAt(elementNumber,entry,activate).cmtz();}
private ElementEntry RemoveElementAt(int elementNumber,ElementEntry entry){
// Mirrors RemovePageAt within the current page. With 4 elements and current 4, removing 4 makes
// current 3; with current 2, removing 1 makes current 1. The view is reactivated only when the
// current number changed or the current element itself was removed.
document.ekex(elementNumber);KeyValuePair<int,ElementEntry>currentElement=document.ekfy();int oldNumber=currentElement.Key;int newNumber=oldNumber;if(oldNumber>elementNumber||oldNumber==elementNumber&&elementNumber==document.ekfw().Value.dzkl().Count)newNumber--;document.ekfw().Value.dzkl().Remove(entry);if(newNumber!=oldNumber||elementNumber==oldNumber){document.ekfz(new KeyValuePair<int,ElementEntry>(newNumber,document.ekfw().Value.dzkl()[newNumber-1]));ActivateCurrentView();}return entry;}
public PageView RemoveElement(int elementNumber){
// Refuses to remove the page's last remaining element before checking the range.
KeyValuePair<int,PageItem>current=document.ekfw();if(current.Value.dzkl().Count==1)throw new ArgumentException(StringPool.aabf(-969179447));if(elementNumber<1||elementNumber>current.Value.dzkl().Count)throw new ArgumentException(string.Format(StringPool.aabf(-969179267),elementNumber));return this.RemoveElementAt(elementNumber,current.Value.dzkl()[elementNumber-1]).cmtz();}
/// <summary>
/// Creates the content without adding it; AddContainer and InsertContainer also place it in the
/// current view.
/// </summary>
public qce CreateContainer(){return document.ekfy().Value.cmtz().cdfq(document);}
public qce AddContainer(){return ConvertShape(CreateContainer());}
public qce InsertContainer(int index){
return ReplaceShapeAt(index,CreateContainer());}
public StrokeStyle CreateStrokeStyle(PathShape geometry){return document.ekfy().Value.cmtz().cdfr(document,geometry);}
public StrokeStyle AddStrokeStyle(PathShape geometry){
return ConvertShape(CreateStrokeStyle(geometry));}
public StrokeStyle InsertStrokeStyle(int index,PathShape geometry){
return ReplaceShapeAt(index,CreateStrokeStyle(geometry));}
/// <summary>
/// Used by AddEvaluationMark as well as by callers, so marks are built by the current view's
/// factory.
/// </summary>
public SceneNode CreateTextNode(string text,float fontSize,System.Drawing.FontStyle fontStyle,float originX,float originY,string fontName){
return document.ekfy().Value.cmtz().cdfs(document,text,fontSize,fontStyle,originX,originY,fontName);}
public SceneNode CreateTextNode(lid font,float fontSize,float originX,float originY,string text){
return document.ekfy().Value.cmtz().cdfs(document,font,fontSize,originX,originY,text);}
public SceneNode AddTextNode(string text,float fontSize,System.Drawing.FontStyle fontStyle,float originX,float originY,string fontName){
return this.ConvertShape(CreateTextNode(text,fontSize,fontStyle,originX,originY,fontName));}
public SceneNode InsertTextNode(int index,string text,float fontSize,System.Drawing.FontStyle fontStyle,float originX,float originY,string fontName){
return ReplaceShapeAt(index,CreateTextNode(text,fontSize,fontStyle,originX,originY,fontName));}
public SceneNode AddTextNode(lid font,float fontSize,float originX,float originY,string text){
return this.ConvertShape(CreateTextNode(font,fontSize,originX,originY,text));}
public SceneNode InsertTextNode(int index,lid font,float fontSize,float originX,float originY,string text){
return ReplaceShapeAt(index,CreateTextNode(font,fontSize,originX,originY,text));}
/// <summary>
/// This and the factories below all delegate to the current element's view, passing this document
/// where the view's method takes one. Nothing is added to the view.
/// </summary>
public Mask CreateShape(float m11,float m12,float m21,float m22,float offsetX,float offsetY){
return document.ekfy().Value.cmtz().cdft(document,m11,m12,m21,m22,offsetX,offsetY);}
public PathShape CreateRectangle(){return document.ekfy().Value.cmtz().cdfu(document);}
public PathShape CreateRectangle(PointCollection<PositionedElement>figures){return document.ekfy().Value.cmtz().cdfu(document,figures);}
public PathShape CreateRectangle(string geometry){return document.ekfy().Value.cmtz().cdfu(document,geometry);}
public PositionedElement CreatePath(System.Drawing.PointF start,bool closed){return document.ekfy().Value.cmtz().cdfv(document,start,closed);}
public PositionedElement CreatePath(System.Drawing.PointF start,PointCollection<PathSegment2>segments,bool closed){return document.ekfy().Value.cmtz().cdfv(document,start,segments,closed);}
public ArcElement CreateImage(System.Drawing.PointF point,System.Drawing.SizeF size,float rotation,bool isLarge,cbz direction,bool stroked){
return document.ekfy().Value.cmtz().cdfw(document,point,size,rotation,isLarge,direction,stroked);}
public PathSegment CreateLineSegment(System.Drawing.PointF[]points,bool stroked){return document.ekfy().Value.cmtz().cdfx(document,points,stroked);}
public ElementWrapper CreateBezierSegment(System.Drawing.PointF[]points,bool stroked){return document.ekfy().Value.cmtz().cdfy(document,points,stroked);}
public ioz CreateQuadraticSegment(System.Drawing.PointF[]points,bool stroked){return document.ekfy().Value.cmtz().cdfz(document,points,stroked);}
public taq CreateFill(bdp color){
return document.ekfy().Value.cmtz().cdga(document,color);}
public taq CreateFill(System.Drawing.Color color){
return document.ekfy().Value.cmtz().cdga(document,color);}
public xje CreateGradientStop(bdp color,float offset){return document.ekfy().Value.cmtz().cdgb(document,color,offset);}
public xje CreateGradientStop(System.Drawing.Color color,float offset){
return document.ekfy().Value.cmtz().cdgb(document,color,offset);}
public qoq CreateLinearGradient(List<xje>stops,System.Drawing.PointF start,System.Drawing.PointF end){
return document.ekfy().Value.cmtz().cdgc(document,stops,start,end);}
public qoq CreateLinearGradient(System.Drawing.PointF start,System.Drawing.PointF end){
return document.ekfy().Value.cmtz().cdgc(document,start,end);}
public gwz CreateRadialGradient(List<xje>stops,System.Drawing.PointF center,System.Drawing.PointF origin,float radiusX,float radiusY){
return document.ekfy().Value.cmtz().cdgd(document,stops,center,origin,radiusX,radiusY);}
public gwz CreateRadialGradient(System.Drawing.PointF center,System.Drawing.PointF origin,float radiusX,float radiusY){
return document.ekfy().Value.cmtz().cdgd(document,center,origin,radiusX,radiusY);}
public cca CreatePatternFill(qce content,System.Drawing.RectangleF viewbox,System.Drawing.RectangleF viewport){
return document.ekfy().Value.cmtz().cdge(document,content,viewbox,viewport);}
public cca CreatePatternFill(StrokeStyle content,System.Drawing.RectangleF viewbox,System.Drawing.RectangleF viewport){
return document.ekfy().Value.cmtz().cdge(document,content,viewbox,viewport);}
public cca CreatePatternFill(SceneNode content,System.Drawing.RectangleF viewbox,System.Drawing.RectangleF viewport){
return document.ekfy().Value.cmtz().cdge(document,content,viewbox,viewport);}
public ImageElement CreateImageFill(RasterImage image,System.Drawing.RectangleF viewbox,System.Drawing.RectangleF viewport){
return document.ekfy().Value.cmtz().cdgf(document,image,viewbox,viewport);}
public ImageElement CreateImageFill(string imagePath,System.Drawing.RectangleF viewbox,System.Drawing.RectangleF viewport){
return document.ekfy().Value.cmtz().cdgf(document,imagePath,viewbox,viewport);}
public bdp CreateColor(System.Drawing.Color color){
return document.ekfy().Value.cmtz().cdgg(color);}
public bdp CreateColor(int alpha,int red,int green,int blue){
return document.ekfy().Value.cmtz().cdgg(alpha,red,green,blue);}
public bdp CreateColor(int red,int green,int blue){
return document.ekfy().Value.cmtz().cdgg(red,green,blue);}
public bdp CreateColor(float alpha,float red,float green,float blue){
return document.ekfy().Value.cmtz().cdgg(alpha,red,green,blue);}
public bdp CreateColor(float red,float green,float blue){
return document.ekfy().Value.cmtz().cdgg(red,green,blue);}
public bdp CreateColor(string profilePath,float[]components){
return document.ekfy().Value.cmtz().cdgg(document,profilePath,components);}
public bdp CreateColor(pcb profile,float[]components){
return document.ekfy().Value.cmtz().cdgg(document,profile,components);}
/// <summary>
/// Loading an image or font also goes through the current view, which receives this document for
/// the path and stream overloads alike.
/// </summary>
public RasterImage LoadImage(string path){
return document.ekfy().Value.cmtz().cdgh(document,path);}
public RasterImage LoadImage(Stream input){
return document.ekfy().Value.cmtz().cdgh(document,input);}
public pcb LoadFont(string path){
return document.ekfy().Value.cmtz().cdgi(document,path);}
public pcb LoadFont(Stream input){
return document.ekfy().Value.cmtz().cdgi(document,input);}
public lid LoadTextStyle(string fontName,System.Drawing.FontStyle fontStyle){
return document.ekfy().Value.cmtz().cdgj(document,fontName,fontStyle);}
public lid LoadTextStyle(Stream input){
return document.ekfy().Value.cmtz().cdgj(document,input);}
/// <summary>
/// Comments are grouped per current page in document.ekfs(), and the list is made on first use.
/// Only when the target is an svt are the entry and the target's ekqj() also registered on the
/// current element, tagged ojw.Entry and ojw.Target.
/// </summary>
public void AddComment(string text,int level,Group target){
xuc entry=new xuc(text,level,target);IList<xuc>entries=null;if(!document.ekfs().TryGetValue(document.ekfw().Value,out entries)){document.ekfs().Add(document.ekfw().Value,entries=new List<xuc>());}entries.Add(entry);if(target is svt){document.ekfy().Value.cmuc(entry,ojw.Entry,true);document.ekfy().Value.cmuc(((svt)target).ekqj(),ojw.Target,true);}}}
