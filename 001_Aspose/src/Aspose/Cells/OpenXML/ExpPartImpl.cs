 /*
  * Rebuilds an OpenXML package into a new zip stream. It copies the entries of an original
  * package, if one is given, but leaves out the content-types list, the package relationships and
  * the document property parts. It then writes fresh property parts, a rebuilt [Content_Types].xml
  * and a rebuilt _rels/.rels. Write runs DoPrepare, DoCopy and WriteParts in that order, and only
  * then finishes the stream. The hashtables are shared state: _removedTypes holds the types to
  * drop, _removedEntries the zip entry names to skip, and _contentTypes and _pkRelList collect the
  * kept declarations plus the new ones.
  */
 using System;
 using System.Collections.Generic;
 using System.Collections;
 using Aspose.Cells.Xml;
 using Aspose.Cells.Zip;
 
 namespace Aspose.Cells.OpenXML
 {
     class ExpPartImpl
     {
         private ZipFile _zFile;
         /// <summary>
         /// Set to ".bin" in the constructor when the writer's data is not XML.
         /// </summary>
         private string extension = ".xml";
         private Abstract07Writer _expImpl;

         /// <summary>
         /// Keys are zip entry names without a leading slash; values are only markers, since
         /// lookups just test for null.
         /// </summary>
         private Hashtable _removedEntries;
         /// <summary>
         /// Holds both content types and relationship type URIs in one table, because
         /// ReadContentTypes looks up ContentType values and ReadRels looks up relationship types
         /// here.
         /// </summary>
         private Hashtable _removedTypes;
         private List<DataContentType> _contentTypes;
         /// <summary>
         /// Keyed by relationship Id such as "rId1"; AddRel searches these keys to find an unused
         /// Id.
         /// </summary>
         private Hashtable _pkRelList;
 
         private ZipOutputStream _s;
 
         internal ExpPartImpl(Abstract07Writer xlsbWriter)
         {
             _expImpl = xlsbWriter;
             _expImpl.DoPrepare();

             _s = xlsbWriter._ZipOutputStream;
             if (!_expImpl._expData._isXml)
             {
                 extension = ".bin";
             }
             // May be null; DoPrepare and DoCopy then read and copy nothing, so the output holds
             // only the parts written by WriteParts.
             _zFile = xlsbWriter._originalZipFile;

             _removedEntries = new Hashtable();
             _removedTypes = new Hashtable();
             this._contentTypes = new List<DataContentType>();
             _pkRelList = new Hashtable();
         }
         internal void Write()
         {
             DoPrepare();

             DoCopy();

             //Write new parts.
             WriteParts();
             
             _expImpl._ZipOutputStream.Finish();
         }
 
          private void DoPrepare()
          {
              // WriteParts always writes these two entries anew, so copying the originals would
              // put the same names into the output zip twice.
              this._removedEntries.Add("[Content_Types].xml", Constants.DoubleZero);
              this._removedEntries.Add("_rels/.rels", Constants.DoubleZero);
              //skip the property parts and their types
              DoPrepareProps();             
              // Without an original package, _contentTypes and _pkRelList stay empty until
              // WriteProps adds the new property entries.
              if (this._zFile == null)
              {
                  return;
              }
              //read part types
              ReadContentTypes();
              //Read _rels of package
              ReadRels("_rels/.rels");
          }
 
          /// <summary>
          /// The property content types and relationship types listed here are dropped on read
          /// because WriteProps writes these parts again; relationship URIs are listed in both the
          /// schemas.openxmlformats.org and purl.oclc.org forms.
          /// </summary>
          private void DoPrepareProps()
          {
              _removedTypes.Add("application/vnd.openxmlformats-officedocument.extended-properties+xml", Constants.DoubleZero);
              _removedTypes.Add("application/vnd.openxmlformats-package.core-properties+xml", Constants.DoubleZero);
              _removedTypes.Add("application/vnd.openxmlformats-officedocument.custom-properties+xml", Constants.DoubleZero);
              _removedTypes.Add("http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties", Constants.DoubleZero);
              _removedTypes.Add("http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties", Constants.DoubleZero);
              _removedTypes.Add("http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties", Constants.DoubleZero);
              _removedTypes.Add("http://purl.oclc.org/ooxml/officeDocument/relationships/extendedProperties", Constants.DoubleZero);
              _removedTypes.Add("http://purl.oclc.org/ooxml/officeDocument/relationships/customProperties", Constants.DoubleZero);
          }
 
         private void WriteParts()
         {
             //write props and ContentTypes
             WriteProps();
             _expImpl._expData.ContentTypeList = _contentTypes;
             WriteContentTypes(); 
             //write pkg Relations
             String fn = "_rels/.rels";
             XmlTextWriter w1 = PalXmlStreamUtil.CreateXmlWriter(fn, _expImpl._ZipOutputStream, true);

             // Values come out of the Hashtable in hash order, so the relationships are not
             // necessarily written in Id order.
             ArrayList rels = new ArrayList();
             rels.AddRange(_pkRelList.Values);
             ExpRelationships.WriteRelations(w1, rels);
             w1.Flush();
         }
 
         internal void WriteContentTypes()
         {
             XmlTextWriter w = PalXmlStreamUtil.CreateXmlWriter("[Content_Types].xml", _s, true);
             ExpContentTypes.WriteContentType(w, _contentTypes);
             w.Flush();
         }

         internal void WriteProps()
         {
             // AddRel returns the Id number it used, not the next free one, and the following call
             // loops past it. For example, with no kept relationships, core gets rId1 and returns
             // 1; app then starts at 1, finds rId1 taken and gets rId2.
             int id = 1;
             //core
             WritePropsCore();
             WritePropsApp();
             id = AddRel(_pkRelList, id, _expImpl._expData.RelHelper.CoreProps, "docProps/core.xml", null);

             id = AddRel(_pkRelList, id, _expImpl._expData.RelHelper.AppProps, "docProps/app.xml", null);

             AddContentType(false, "/docProps/core.xml", "application/vnd.openxmlformats-package.core-properties+xml", null);
             AddContentType(false, "/docProps/app.xml", "application/vnd.openxmlformats-officedocument.extended-properties+xml", null);
             
             // Custom properties from the original package were already dropped through
             // _removedTypes, so custom.xml and its relationship appear only when the data
             // currently has custom properties.
             if (_expImpl._expData.HasCustomProperties())
             {
                 AddContentType(false, "/docProps/custom.xml", "application/vnd.openxmlformats-officedocument.custom-properties+xml", null);
                 id = AddRel(_pkRelList, id, _expImpl._expData.RelHelper.CustProps, "docProps/custom.xml", null);
                 WritePropsCustom();
             }
         }
 
         internal void WritePropsCustom()
         {
             //write custom
             String fn = "docProps/custom.xml";
             XmlTextWriter w = PalXmlStreamUtil.CreateXmlWriter(fn, _s, true);
             ExpDocPropsCustom dpc = new ExpDocPropsCustom(_expImpl._expData);
             dpc.Write(w);
             w.Flush();
         }

         internal void WritePropsApp()
         {
             //write app
             String fn = "docProps/app.xml";
             XmlTextWriter w = PalXmlStreamUtil.CreateXmlWriter(fn, _s, true);
             ExpDocPropsApp dpa = new ExpDocPropsApp(_expImpl._expData);
             dpa.Write(w);
             w.Flush();
         }
 
         internal void WritePropsCore()
         {
             String fn = "docProps/core.xml";
             XmlTextWriter w = PalXmlStreamUtil.CreateXmlWriter(fn, _s, false);
             ExpDocPropsCore dpc = new ExpDocPropsCore(_expImpl._expData);
             dpc.Write(w);
             w.Flush();
         }

         private void ReadRels(String fn)
         {
             // A package without _rels/.rels leaves _pkRelList empty, so the output relationships
             // are only the new property ones.
             if (_zFile.FindEntry(fn, true) == -1)
             {                    
                 return;
             }

             XmlTextReader r = PalXmlStreamUtil.CreateXmlReader(_zFile, fn, true);
             Hashtable rels = ImpRelationships.Read(r, null, fn);
             r.Close();
             
             // Relationships of a property type are dropped; all others keep their original Id,
             // which is why AddRel must search for a free Id.
             foreach (DataRelationship rel in rels.Values)
             {
                 if (this._removedTypes[rel.Type] == null)
                 {
                     _pkRelList.Add(rel.Id, rel);
                 }
             }
         }
 
         private void ReadContentTypes()
         {
             String fn = "[Content_Types].xml";
             XmlTextReader r = PalXmlStreamUtil.CreateXmlReader(this._zFile, fn, true);
             if (r.IsEmptyElement)
             {
                 return;
             }
             // MoveToContent positions the reader on the root element, and Read steps inside it so
             // that the loop visits each child declaration.
             r.MoveToContent();
             r.Read();
             while (PalXmlUtil.MoveToNextElement(r))
             {
                 bool partIsDefault = false;
                 string partName = null;
                 string partType = null;
 
                 string partExtension = null;
                 switch (r.LocalName)
                 {
                     case "Override":
                         partName = r.GetAttribute("PartName", null);
                         partType = r.GetAttribute("ContentType", null);
                         break;
                     case "Default":
                         // Default declarations are stored with their extension lowercased and no
                         // part name.
                         partExtension = r.GetAttribute("Extension", null).ToLower();
                         partType = r.GetAttribute("ContentType", null);
                         partIsDefault = true;
                         break;
                 }
                 if (partType != null)
                 {
                     if (this._removedTypes[partType] == null)
                     {
                         AddContentType(partIsDefault, partName, partType, partExtension);
                     }
                     else if(partName != null)
                     {
                         this._removedEntries.Add(partName.Substring(1), Constants.DoubleZero);
                     }
                 }
                 // Skip moves past the current element and its children, so the next
                 // MoveToNextElement starts at the following sibling.
                 r.Skip();
             }
             r.Close();
         }
 
         private void AddContentType(bool isDefault, string partName, string contentType, string extension)
         {
             DataContentType contentTypeDecl = new DataContentType();
             contentTypeDecl.IsDefault = isDefault;
             contentTypeDecl.PartName = partName;
             contentTypeDecl.Extension = extension;
             contentTypeDecl.ContentType = contentType;
 
             this._contentTypes.Add(contentTypeDecl);
         }
 
         /// <summary>
         /// Probes "rId" plus a number upward from startId until a key is absent. For example, with
         /// rId1 and rId2 present and startId 1, it tries rId1 and rId2, stops at rId3, adds the
         /// relationship under that Id and returns 3.
         /// </summary>
         private static int AddRel(Hashtable rels, int startId, string type, string target, string targetMode)
         {
             int resultId = startId;
             String id = null;
             while (true)
             {
                 id = "rId" + resultId;
                 if (rels[id] == null)
                 {
                     break;
                 }
                 resultId++;
             }
             DataRelationship rel = new DataRelationship(id, type, target, targetMode);
             rels.Add(id, rel);
             return resultId;
         }
 
         private void DoCopy()
         {
             if (this._zFile == null)
             {
                 return;
             }
             IEnumerator enm = this._zFile.GetEnumerator();
             while (enm.MoveNext())
             {
                 ZipEntry e = (ZipEntry)enm.Current;
                 // Names are matched exactly, and each copied entry is written under its original
                 // name.
                 if (this._removedEntries[e.Name] == null)
                 {
                     ZipHelper.ReadEntryToStream(this._zFile, e, this._expImpl._ZipOutputStream, e.Name);
                 }
             }
         }
     }
 }
