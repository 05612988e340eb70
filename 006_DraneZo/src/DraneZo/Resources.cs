  /*
   * Wraps one resource dictionary and exposes font, image and form collections that are built on
   * first use, plus the extended graphics state alpha values read from it. The static factories
   * first ask the owning Document for an instance already registered under the dictionary's
   * reference. They build and register a new one only when none exists, so callers resolving the
   * same indirect dictionary share one instance; the Release methods drop that registration.
   * Images and Forms use double-checked locking with volatile flags and separate lock objects,
   * while Fonts takes its lock on every access. IsShared caches its page count in a tri-state
   * field.
   */
  using System;
  using System.Collections.Generic;
  using DraneZo.Text;
  namespace DraneZo
{
  /// <summary>
  /// Represents the resources
  /// </summary>
  public sealed class Resources : IFormContainer
  {
      /// <summary>
      /// Stays null when the constructor receives a null resource dictionary, and whenever a null
      /// document is passed in, as CreateImage does; HasRepeatedImage then returns false.
      /// </summary>
      Document document;
      ///<summary>
      /// Gets the extended GState values
      ///</summary>
      ///<returns>Extended GState values</returns>
      public System.Collections.Generic.Dictionary<string, ExtGStateValue> GetExtGStates()
      {
          // A new dictionary is built on every call, so callers may change it freely. A missing
          // ExtGState subdictionary yields an empty result, not null.
          var extGStates = new Dictionary<string, ExtGStateValue>();

          INamedNodeCollection extGStateDict = GetResourceHandle().GetExtGState();
          if (extGStateDict == null)
              return extGStates;

          // Null entries and entries that are not dictionaries are skipped, so the result can hold
          // fewer keys than the source.
          foreach (string key in extGStateDict.Keys())
          {
              PdfObject entry = extGStateDict[key];
              if (entry == null)
                  continue;
              INamedNodeCollection dict = entry.AsDictionary();
              if (dict != null)
              {
                  // Both alphas start at 1 and only the keys present in the entry override them;
                  // e.g. an entry carrying only the first key gives CA from the file and ca = 1.
                  var extGState = new ExtGStateValue(key);
                  if (dict.Contains(StringTable5.Lookup(-845047517)))
                      extGState.SetStrokeAlpha(dict.Get(StringTable5.Lookup(-845047517)).AsNumber().GetValue());
                  if (dict.Contains(StringTable5.Lookup(-844688473)))
                      extGState.SetFillAlpha(dict.Get(StringTable5.Lookup(-844688473)).AsNumber().GetValue());
                  extGStates[key] = extGState;
              }
          }

          return extGStates;
      }

      /// <summary>
      /// Map view over the same resource dictionary, created only when the constructor gets a
      /// non-null dictionary; FontCollection is built from it.
      /// </summary>
      internal IDictionaryMap resourceHandle;
      internal IDictionaryMap GetResourceHandle()
      {
          return resourceHandle;
      }

      internal INamedNodeCollection GetDictionary()
      {
          return dictionary;
      }

      /// <summary>
      /// Holds one named graphics state's stroke alpha (CA) and fill alpha (ca). The setters are
      /// internal, so only GetExtGStates fills in values.
      /// </summary>
      public class ExtGStateValue
      {
          string extGStateName;
          double strokeAlpha;
          double fillAlpha;

          public ExtGStateValue(System.String name)
          {
              extGStateName = name;
              strokeAlpha = 1;
              fillAlpha = 1;
          }

          public string Name => extGStateName;

          public double CA => strokeAlpha;

          internal void SetStrokeAlpha(
              double
                  value)
          {
              strokeAlpha = value;
          }

          public double ca => fillAlpha;

          internal void SetFillAlpha(
              double
                  value)
          {
              fillAlpha = value;
          }
      }

      /// <summary>Gets the collection of Form XObjects in the resources</summary>
      ///
      /// <value>Form XObjects collection</value>
      public XFormCollection Forms
      {
          get
          {
              // formsLoaded is set once the collection is built. Later calls return the cached
              // field without taking the lock.
              if (formsLoaded) return forms;
              {
                  lock (formsLock)
                  {
                      // Re-checked under the lock because another thread may have finished
                      // building while this one waited; without it two collections could be
                      // created.
                      if (formsLoaded) return forms;
                      // Reading the property adds an empty subdictionary when the key is missing,
                      // so the first access changes the resource dictionary.
                      if (!GetDictionary().Contains(
                          StringTable5.Lookup(-845082739)))
                          GetDictionary().Add(
                              StringTable5.Lookup(-845082739), new PdfDictionary((INodeContainer)
                                  GetDictionary()));

                      // True after the insert above. The collection wraps whatever AsDictionary
                      // returns for the stored entry.
                      if (GetDictionary().Contains(
                          StringTable5.Lookup(-845082739)))
                      {
                          var xobj = GetDictionary()[StringTable5.Lookup(-845082739)].AsDictionary();
                          forms = new XFormCollection(this, xobj);
                      }
                      // Set after the field is assigned, so a thread that reads the volatile flag
                      // as true also sees the collection. ResetForms clears it to force a rebuild.
                      formsLoaded = true;
                  }
              }

              return this.forms;
          }
      }

      /// <summary>Gets the collection of Image XObjects in the resources</summary>
      ///
      /// <value>Image XObjects collection</value>
      public XImageCollection Images
      {
          get
          {
              // Same pattern as Forms: the flag is set once built, and later calls skip the lock.
              if (imagesLoaded) return images;
              {
                  lock (imagesLock)
                  {
                      // Images and Forms wrap the same subdictionary under the same key, but each
                      // keeps its own flag and lock, so resetting one leaves the other cached.
                      if (imagesLoaded) return images;
                      if (!GetDictionary().Contains(
                          StringTable5.Lookup(-845082739)))
                          GetDictionary().Add(
                              StringTable5.Lookup(-845082739), new PdfDictionary((INodeContainer)
                                  GetDictionary()));

                      if (GetDictionary().Contains(
                          StringTable5.Lookup(-845082739)))
                      {
                          var xobj = GetDictionary()[StringTable5.Lookup(-845082739)].AsDictionary();
                          images = new XImageCollection(
                              this,
                              xobj
                          );
                      }
                      // Set last for the same visibility reason as formsLoaded; ResetImages clears
                      // it.
                      imagesLoaded = true;
                  }
              }

              return this.images;
          }
      }

      /// <summary>
      /// Gets the collection of fonts in resources.
      /// </summary>
      /// <param name="CreateIfAbsent">if set to <c>true</c> [create if absent].</param>
      /// <returns>FontCollection.</returns>
      public FontCollection GetFonts(bool CreateIfAbsent)
      {
          // With CreateIfAbsent, a missing font subdictionary is added and fontsLoaded cleared, so
          // Fonts rebuilds against the new entry. Without it, Fonts returns whatever it finds,
          // possibly null.
          if (!GetDictionary().Contains(StringTable5.Lookup(-844735422)))
              if (CreateIfAbsent)
              {
                  GetDictionary().Add(StringTable5.Lookup(-844735422), new PdfDictionary((INodeContainer)GetDictionary()));
                  fontsLoaded = false;
              }

          return Fonts;
      }

      /// <summary>Gets the collection of fonts in resources</summary>
      ///
      /// <value>Font collection</value>
      public FontCollection Fonts
      {
          get
          {
              lock (fontsLock)
              {
                  // A cached collection is returned only when both conditions hold. A collection
                  // made in the createFontsIfMissing branch leaves the flag false, so the next
                  // call rebuilds it from the now-present entry and marks it loaded.
                  if (fonts != null && fontsLoaded)
                      return fonts;

                  if (dictionary.Contains(StringTable5.Lookup(-844735422)))
                  {
                      try
                      {
                          fonts = new FontCollection(resourceHandle);
                          fontsLoaded = true;
                      }
                      catch (Exception e)
                      {
                          // A failure while building is swallowed. fonts keeps its previous value,
                          // possibly null, and fontsLoaded stays false, so the next access tries
                          // again.
                          PdfUtilities.IgnoreError(e);
                      }
                  }
                  else if (createFontsIfMissing)
                  {
                      // Reached only when the key is missing and createFontsIfMissing is set: an
                      // empty subdictionary is added and wrapped.
                      GetDictionary().Add(StringTable5.Lookup(-844735422), new PdfDictionary((INodeContainer)GetDictionary()));
                      fonts = new FontCollection(resourceHandle);
                      fontsLoaded = false;
                  }

                  return fonts;
              }
          }
      }

      /// <summary>
      /// One lock per collection, so font, image and form loading do not block each other.
      /// </summary>
      private object fontsLock = new object();
      private object imagesLock = new object();
      private object formsLock = new object();

      /// <summary>Frees memory held by the form collection.</summary>
      public void FreeMemory()
      {
          // Checks the flag first, so freeing memory never builds the form collection through the
          // getter.
          if (formsLoaded)
              Forms.FreeMemory();
      }

      /// <summary>
      /// Initializes new instance of class Resources
      /// </summary>
      private Resources(Document doc, INamedNodeCollection resourceDict)
      {
          dictionary = resourceDict;
          // With a null dictionary, a new empty dictionary parented to the document's root node is
          // used, and the early return leaves resourceHandle and document unset.
          if (resourceDict == null)
          {
              dictionary = new PdfDictionary((INodeContainer)doc.coreDocument.GetRootNode());
              return;
          }
          resourceHandle = PdfObjectFactory
              .CreateDictionaryMap(resourceDict);
          document = doc;
      }

      private bool fontsLoaded;
      private volatile bool imagesLoaded;
      private volatile bool formsLoaded;
      /// <summary>
      /// Tri-state cache for IsShared: 0 means not yet computed, 1 shared, -1 not shared.
      /// </summary>
      private int sharedState;

      internal bool IsShared()
      {
          // Counts pages whose resources entry is a reference with the same depth value as this
          // instance's page reference, and stops at two. E.g. three such pages give count 2, which
          // is cached as 1. With no page reference the result is false and nothing is cached, so a
          // call after SetPageReference recomputes.
          if (sharedState == 0)
          {
              if (GetPageReference() != null)
              {
                  int count = 0;
                  foreach (Page page in document.Pages)
                  {
                      INamedNodeCollection resourceDict = page.PageObject.AsDictionary();
                      if (resourceDict == null || !resourceDict.Contains(StringTable5.Lookup(-845047438)))
                          continue;
                      var resourcesRef = resourceDict[StringTable5.Lookup(-845047438)].GetReference();
                      if (resourcesRef == null || resourcesRef.GetDepth() != GetPageReference().GetDepth())
                          continue;
                      count++;
                      if (count > 1)
                          break;
                  }
                  sharedState = count > 1 ? 1 : -1;
              }
              else
                  return false;
          }
          return sharedState == 1;
      }
      internal void SetShared(bool value)
      {
          // Overrides the cache, so IsShared skips the page scan.
          sharedState = value ? 1 : -1;
      }
		
      internal static
          System.Drawing.Image CreateImage(
              string
                  source,
              INamedNodeCollection
                  resourceDict)
      {
          // Temporary instance with no document, built only so the image lookup can search this
          // dictionary.
          var res = new Resources(null, resourceDict);
          return PdfUtilities.FindImageInResources(source, res);
      }

      private IFlowNode pageReference;

      internal IFlowNode GetPageReference()
      {
          return pageReference;
      }

      internal void SetPageReference(
          IFlowNode value)
      {
          pageReference = value;
      }

      internal INamedNodeCollection AddNamedDictionary(
          string
              name,
          ref string
              key)
      {
          // The new dictionary gets name as a PDF name under a string-table key. It is then stored
          // in the subdictionary called name, which is created if missing or not a dictionary.
          INamedNodeCollection fontDict = new PdfDictionary((INodeContainer)GetDictionary());
          fontDict.Add(StringTable5.Lookup(-844737472), new PdfName(name));

          INamedNodeCollection fontsDic = null;

          if (GetDictionary().Contains(name))
          {
              fontsDic = GetDictionary()[name].AsDictionary();
          }

          if (fontsDic == null)
          {
              fontsDic = new PdfDictionary((INodeContainer)this.GetDictionary());
              // Set also replaces an existing entry under name that is not a dictionary.
              GetDictionary().Set(name, (PdfObject)fontsDic);
          }

          // A null or empty key falls back to name. A counter is then appended until the key is
          // free: key "F" with "F" and "F1" taken tries "F", "F1", "F2" and stores under "F2". The
          // chosen key is written back through the ref parameter.
          key = string.IsNullOrEmpty(key) ? name : key;
          string postfix = string.Empty;
          int postfixIndex = 0;
          while (fontsDic.Contains(key + postfix))
          {
              postfixIndex++;
              postfix = postfixIndex.ToString();
          }
          key = key + postfix;

          fontsDic.Set(key, (PdfObject)fontDict);
          return fontDict;
      }

      internal bool HasRepeatedImage(int pageNumber)
      {
          // Walks every page's resources and XObject subdictionaries, skipping pages where any
          // level is missing. It counts image objects whose reference depth equals pageNumber
          // across all pages and returns true at the second match.
          int resCount = 0;
          if (document == null)
              return false;
          foreach (Page pg in document.Pages)
          {
              INamedNodeCollection resDict = pg.PageObject.AsDictionary();

              if (resDict == null || !resDict.Contains(StringTable5.Lookup(-845047438)))
                  continue;
              INamedNodeCollection resourcesDict = resDict[StringTable5.Lookup(-845047438)].AsDictionary();
              if (resourcesDict == null || !resourcesDict.Contains(StringTable5.Lookup(-845082739)))
                  continue;
              INamedNodeCollection xobjDict = resourcesDict[StringTable5.Lookup(-845082739)].AsDictionary();
              if (xobjDict == null)
                  continue;
              foreach (PdfObject xobj in xobjDict.Values())
              {
                  if (XImage.IsImageObject(xobj) && xobj.GetReference().GetDepth() == pageNumber)
                  {
                      resCount++;
                      if (resCount > 1)
                          return true;
                  }
              }
          }
          return false;
      }

      internal static Resources FromPage(Page page)
      {
          // Locks the owning document, so two threads resolving pages of one document cannot both
          // create and register an instance for the same dictionary.
          lock (page.OwnerDocument)
          {
              Resources resources = null;
              // Returns a node whose dictionary holds the resources entry; null ends the call with
              // no instance.
              var resourceRef = ((object)page.PageObject.GetContainer() as ResourceMap2).GetInheritedEntry(StringTable5.Lookup(-845047438));
              if (resourceRef == null)
                  return null;

              // The registry key defaults to the holding node's reference and is replaced by the
              // entry's own reference when the entry is indirect.
              var objRef = resourceRef.GetReference();
              var resourceDict = resourceRef.AsDictionary()[StringTable5.Lookup(-845047438)];

              if (resourceDict.IsReference())
                  objRef = resourceDict.GetReference();

              if (objRef != null)
              {
                  resources = page.OwnerDocument.GetResourcesFor(objRef);
                  if (resources != null)
                      return resources;
              }
              
              // Not registered yet, so a new instance is built with the page's content operators.
              // It is registered, and a change record logged, only when a reference key exists.
              resources = new Resources(page.OwnerDocument, resourceDict.AsDictionary());
              resources.SetOperatorCollection(page.Contents);
              if (objRef != null)
              {
                  page.OwnerDocument.SetResourcesFor(objRef, resources);
                  ((object)page.PageObject.GetTracker() as ChangeTracker).Record(new ResourceChangeRecord(resourceDict.AsDictionary()));
              }

              return resources;
          }
      }
      internal static void ReleaseFromPage(Page page)
      {
          var pageDict = page.PageObject;
          if (!pageDict.AsDictionary().Contains(StringTable5.Lookup(-845047438)))
              return;
          var resources = pageDict.AsDictionary()[StringTable5.Lookup(-845047438)];
          IFlowNode resourceRef = null;

          // The page's reference is used unless the resources entry is itself indirect, in which
          // case that reference wins; if neither exists the key passed on is null.
          if (pageDict.GetReference() != null)
              resourceRef = pageDict.GetReference();
          if (resources.GetReference() != null)
              resourceRef = resources.GetReference();

          if (page.OwnerDocument != null)
              page.OwnerDocument.RemoveResourcesFor(resourceRef);
          // The page releases its resources even when there is no owning document.
          page.ReleaseResources();
      }

      internal static Resources Create(Document doc, IDictionaryMap resourceOid)
      {
          // Builds an instance without consulting or updating the document's registry.
          return new Resources(doc, resourceOid);
      }

      internal static Resources FromForm(DraneZo.Forms.Form form)
      {
          Resources resources = null;
          // Reads the resources entry from the document's form root. A missing form root or entry
          // gives null.
          var res = form.OwnerDocument.coreDocument.GetRootNode().GetAcroForm();
          var resourceDict = (res != null) ? res[StringTable5.Lookup(-844203911)] : null;

          if ((resourceDict != null) && resourceDict.IsReference())
          {
              resources = form.OwnerDocument.GetResourcesFor(resourceDict.GetReference());
              if (resources != null)
                  return resources;
          }

          // A direct entry gets a fresh, unregistered instance on every call; only an indirect one
          // is registered for reuse.
          if (resourceDict != null)
          {
              resources = new Resources(form.OwnerDocument, resourceDict.AsDictionary());
              if (resourceDict.IsReference())
                  form.OwnerDocument.SetResourcesFor(resourceDict.GetReference(), resources);
          }
          return resources;
      }

      internal static Resources FromXForm(XForm xForm)
      {
          var resourceDict = ((INamedNodeCollection)xForm.FormObject.GetStreamDictionary())[StringTable5.Lookup(-845047438)];
          // A missing entry is created with empty subdictionaries under the two string-table keys,
          // so later code always has an entry to work with.
          if (resourceDict == null)
              resourceDict = CreateResourcesDictionary(xForm);

          if (resourceDict.IsReference() && (xForm.OwnerDocument != null))
          {
              var resources = xForm.OwnerDocument.GetResourcesFor(resourceDict.GetReference());
              if (resources != null)
                  return resources;
          }

          // If the entry does not resolve to a dictionary, an indirect entry's reference is
          // pointed at a newly created dictionary, while a direct one is replaced.
          var resourcesDict = resourceDict.AsDictionary();
          if (resourcesDict == null)
          {
              if (resourceDict.IsReference())
                  resourceDict.GetReference().SetNext(CreateResourcesDictionary(xForm));
              else
                  resourceDict = CreateResourcesDictionary(xForm);

              resourcesDict = resourceDict.AsDictionary();
          }
          var resourcesHelper = new Resources(xForm.OwnerDocument, resourcesDict);

          resourcesHelper.SetOperatorCollection(xForm.Contents);
          // Registered only for an indirect entry with an owning document, the same condition
          // checked for reuse above.
          if (resourceDict.IsReference() && (xForm.OwnerDocument != null))
          {
              xForm.OwnerDocument.SetResourcesFor(resourceDict.GetReference(), resourcesHelper);
          }
          return resourcesHelper;
      }

      private static PdfObject CreateResourcesDictionary(XForm xForm)
      {
          // The new dictionary is written into the form's stream dictionary before it is filled,
          // replacing any existing entry under that key.
          PdfObject resourceDict = new PdfDictionary((INodeContainer)xForm.FormObject);
          ((INamedNodeCollection)xForm.FormObject.GetStreamDictionary()).Set(StringTable5.Lookup(-845047438), resourceDict);

          var xObjectDict = new PdfDictionary((INodeContainer)xForm.FormObject);
          var fontDict = new PdfDictionary((INodeContainer)xForm.FormObject);

          resourceDict.AsDictionary().Add(StringTable5.Lookup(-845082739), xObjectDict);
          resourceDict.AsDictionary().Add(StringTable5.Lookup(-844735422), fontDict);

          return resourceDict;
      }

      internal static void ReleaseFromXForm(XForm form)
      {
          
          var resourceDict = ((INamedNodeCollection) form.FormObject.GetStreamDictionary())[StringTable5.Lookup(-845047438)];

          if (resourceDict != null)
          {
              // Only an indirect entry with an owning document could have been registered, so only
              // then is the registration removed; the form releases its resources either way.
              if (resourceDict.GetReference() != null && form.OwnerDocument != null)
              {
                  form.OwnerDocument.RemoveResourcesFor(resourceDict.GetReference());
              }
          }
          form.ReleaseResources();
      }


      internal static Resources FromContentHolder(PageContents image)
      {
          var resourceDict = image.GetStore()[StringTable5.Lookup(-845047438)];
          // Reuse and registration both need an indirect resources entry and a document reachable
          // through the style. Otherwise a new instance is built from the holder's font set, with
          // a null document when there is no style.
          bool hasResourceDict = resourceDict != null && resourceDict.IsReference();
          bool hasImageCollection = image.GetStyle() != null && image.GetStyle().GetDocument() != null;

          if (hasResourceDict && hasImageCollection)
          {
              var resources = image.GetStyle().GetDocument().GetResourcesFor(resourceDict.GetReference());
              if (resources != null)
                  return resources;
          }
					
          var res = image.GetStyle() != null ? new Resources(image.GetStyle().GetDocument(), image.GetFontSet()) : new Resources(null, image.GetFontSet());
          res.SetOperatorCollection(image.Contents);
          if (hasResourceDict && hasImageCollection)
              image.GetStyle().GetDocument().SetResourcesFor(resourceDict.GetReference(), res);
          return res;
      }
      
       internal INamedNodeCollection dictionary;

       /// <summary>
       /// When true, Fonts adds an empty font subdictionary if none exists and wraps it, instead of
       /// leaving fonts unchanged.
       /// </summary>
       internal bool createFontsIfMissing;

       internal Document GetDocument()
       {
           return document;
       }

       /// <summary>
       /// Releases the form collection
       /// </summary>
       internal void ReleaseForms()
       {
           ResetForms();
       }

       internal OperatorCollection operators;

       internal OperatorCollection GetOperatorCollection()
       {
           return operators;
       }

       internal void SetOperatorCollection(
           OperatorCollection
               value)
       {
           operators = value;
       }

       ///<summary>
       /// Resets the font collection
       ///</summary>
       internal void ResetFonts()
       {
           // Clearing both makes the next Fonts access rebuild from the dictionary.
           fontsLoaded = false;
           fonts = null;
       }

       FontCollection fonts;

       /// <summary>
       /// Resets the X Object collection
       /// </summary>
       internal void ResetImages()
       {
           // Only the image collection is dropped; the form collection over the same subdictionary
           // stays cached.
           imagesLoaded = false;
           images = null;
       }

       XImageCollection images;

       /// <summary>
       /// Resets the form collection
       /// </summary>
       internal void ResetForms()
       {
           formsLoaded = false;
           // The old collection's memory is freed before the reference is dropped; the next Forms
           // access builds a new one.
           if (forms != null)
           {
               forms.FreeMemory();
               forms = null;
           }
       }


       XFormCollection forms;

       ///<summary>
       /// Gets the font resource with the given name.
       ///</summary>
       ///<param name="fontName">Name of the font resource.</param>
       ///<returns>The font resource if found. Otherwise, null.</returns>
       internal IDocumentNode GetFontResource(
           string
               fontName)
       {
           // Returns null for an empty name, a missing or non-dictionary font subdictionary, or an
           // unknown name. Otherwise it converts the entry's reference to a document node.
           if (string.IsNullOrEmpty(fontName) || !GetDictionary().Contains(StringTable5.Lookup(-845087208)))
               return null;

           INamedNodeCollection fontDict = GetDictionary()[StringTable5.Lookup(-845087208)].AsDictionary();
           if (fontDict == null || !fontDict.Contains(fontName))
               return null;

           return PdfObjectFactory.ToDocumentNode(fontDict[fontName].GetReference());
       }
}
}
