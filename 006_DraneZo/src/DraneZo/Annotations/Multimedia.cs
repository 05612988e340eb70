/*
 * Wraps rendition dictionaries and builds rendition actions that play a media file from a screen
 * annotation. Rendition reads and writes a name string and classifies its dictionary by comparing
 * one key's text against two lookup values. FromDictionary uses the same comparison to choose a
 * MediaRendition or SelectorRendition. RenditionAction either wraps an existing action dictionary
 * through Initialize or builds a chain from the inside out: a data dictionary and a file
 * specification go into a media clip, the clip into a rendition, and the rendition into the
 * action. Each of those layers is added to its parent as an indirect reference.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents the Rendition
    /// </summary>
    public class Rendition
    {
        /// <summary>
        /// May be null: the Name getter then returns null, RenditionType returns Undefined, and the
        /// Name setter throws ArgumentException.
        /// </summary>
        internal INamedNodeCollection RenditionDictionary;

        internal Rendition(INamedNodeCollection renditionDictionary)
        {
            this.RenditionDictionary = renditionDictionary;
        }

        /// <summary>
        /// Gets/Sets the Rendition Name
        /// </summary>
        public string Name
        {
            get
            {
                string result = null;
                // Returns null when the dictionary is missing, the key is absent or the entry is
                // not a string; the third check keeps GetValue from being called on a null
                // AsString result.
                if (RenditionDictionary != null && RenditionDictionary.Contains(StringTable5.Lookup(-844883899)) && RenditionDictionary[StringTable5.Lookup(-844883899)].AsString() != null)
                {
                    result = RenditionDictionary[StringTable5.Lookup(-844883899)].AsString().GetValue();
                }
                return result;
            }
            set
            {
                if (RenditionDictionary == null) throw new ArgumentException(StringTable5.Lookup(-844180804));
                // Set overwrites any existing entry, and the new string is parented to this
                // dictionary.
                RenditionDictionary.Set(StringTable5.Lookup(-844883899), (PdfObject)new PdfString((INodeContainer)RenditionDictionary, value));
            }
        }

        /// <summary>
        /// Gets the type of rendition
        /// </summary>
        public RenditionType RenditionType
        {
            get
            {
                RenditionType renditionType = RenditionType.Undefined;

                if (RenditionDictionary != null)
                {
                    // Text that matches neither known value leaves the result Undefined instead of
                    // throwing, unlike FromDictionary, which throws for the same input.
                    string renditionSubtype = PdfUtilities.ReadTextItem(RenditionDictionary, StringTable5.Lookup(-844883875));
                    if (renditionSubtype != null)
                    {
                        if (renditionSubtype == StringTable5.Lookup(-844180646))
                        {
                            renditionType = RenditionType.Media;
                        }
                        else if (renditionSubtype == StringTable5.Lookup(-844203669))
                        {
                            renditionType = RenditionType.Selector;
                        }
                    }
                }
                return renditionType;
            }
        }

        /// <summary>
        /// Returns null for null input; otherwise returns the subclass chosen by the entry's text,
        /// or throws.
        /// </summary>
        internal static Rendition FromDictionary(INamedNodeCollection renditionDictionary)
        {
            if (renditionDictionary == null)
            {
                return null;
            }
            string objSubtype = null;
            if (renditionDictionary.Contains(StringTable5.Lookup(-844883875)))
            {
                PdfObject objSubtypeObj = renditionDictionary.AsDictionary()[StringTable5.Lookup(-844883875)];
                // A name is tried before a string, and an entry of any other kind leaves
                // objSubtype null.
                if (objSubtypeObj.AsName() != null)
                {
                    objSubtype = objSubtypeObj.AsName().GetText();
                }
                else if (objSubtypeObj.AsString() != null)
                {
                    objSubtype = objSubtypeObj.AsString().GetValue();
                }
            }
            if (objSubtype == StringTable5.Lookup(-844180646))
            {
                return new MediaRendition(renditionDictionary);
            }
            else if (objSubtype == StringTable5.Lookup(-844203669))
            {
                return new SelectorRendition(renditionDictionary);
            }
            // Also reached when the key is absent; C# concatenation with a null objSubtype then
            // yields the message prefix alone.
            throw new ArgumentException(StringTable5.Lookup(-844180639) + objSubtype);
        }
    }

    /// <summary>
    /// Represents a rendition action.
    /// This Action may be used to control the playing of multimedia content.
    /// </summary>
    public sealed class RenditionAction : PdfAction
    {
        /// <summary>
        /// Filled on the first read of Rendition and never reset afterwards.
        /// </summary>
        private Rendition rendition;

        /// <summary>
        /// This Constructor allows us to create a new Rendition Action.
        /// </summary>
        internal RenditionAction(string fileSpecString, ScreenAnnotation Screen)
        {
            // Every nested dictionary is created with its parent as container, and each inner
            // layer is completed before the layer above it is wrapped.
            var renditionAction = PdfObjectFactory.CreateDictionary((INodeContainer)Screen.GetEngineObject(), null);

            renditionAction.Add(StringTable5.Lookup(-844883875), (PdfObject)PdfObjectFactory.CreateName(StringTable5.Lookup(-844180406)));
            // Stores the screen annotation's own engine object in the action, linking the action
            // back to the screen it acts on.
            renditionAction.Add(StringTable5.Lookup(-845108198), (PdfObject)Screen.GetEngineObject());
            // The operation starts at 0; the RenditionOperation getter maps the stored number back
            // to the enum.
            renditionAction.Add(StringTable5.Lookup(-844180733), (PdfObject)PdfObjectFactory.CreateNumber(0));
            var Rend = PdfObjectFactory.CreateDictionary((INodeContainer)renditionAction, null);
            Rend.Add(StringTable5.Lookup(-844883875), (PdfObject)PdfObjectFactory.CreateName(StringTable5.Lookup(-844180646)));
            // Only the last path segment goes into the generated names, so media/clip.mp4
            // contributes clip.mp4.
            var strFileName = System.IO.Path.GetFileName(fileSpecString);
            Rend.Add(StringTable5.Lookup(-844883899), (PdfObject)PdfObjectFactory.CreateString(StringTable5.Lookup(-844180726) + strFileName, (INodeContainer)Rend));
            var MediaClip = PdfObjectFactory.CreateDictionary((INodeContainer)Rend, null);
            MediaClip.Add(StringTable5.Lookup(-844883875), (PdfObject)PdfObjectFactory.CreateName(StringTable5.Lookup(-844181894)));
            MediaClip.Add(StringTable5.Lookup(-844883899), (PdfObject)PdfObjectFactory.CreateString(StringTable5.Lookup(-844180700) + strFileName, (INodeContainer)MediaClip));
            MediaClip.Add(StringTable5.Lookup(-844180675), (PdfObject)PdfObjectFactory.CreateString(StringTable5.Lookup(-845115166), (INodeContainer)MediaClip));
            var Data = PdfObjectFactory.CreateDictionary((INodeContainer)MediaClip, null);
            Data.Add(StringTable5.Lookup(-844737472), (PdfObject)PdfObjectFactory.CreateName(StringTable5.Lookup(-844180540)));
            Data.Add(StringTable5.Lookup(-844180515), (PdfObject)PdfObjectFactory.CreateString(StringTable5.Lookup(-844180508), (INodeContainer)Data));
            MediaClip.Add(StringTable5.Lookup(-844735391), (PdfObject)Data);
            var fileSpec = new FileSpecification(fileSpecString, Screen);
            MediaClip.Add(StringTable5.Lookup(-844728932), (PdfObject)fileSpec.GetEngineObject());
            // The references are created in the order media clip, rendition, action, so they take
            // successive next object numbers. Each parent holds the reference rather than the
            // dictionary itself.
            var RendObj = PdfObjectFactory.CreateReference((INodeContainer)MediaClip, MediaClip.GetStyle().GetNextObjectNumber(), 0, (PdfObject)MediaClip);
            Rend.Add(StringTable5.Lookup(-844881923), (PdfObject)RendObj);
            var rendObj = PdfObjectFactory.CreateReference((INodeContainer)Rend, Rend.GetStyle().GetNextObjectNumber(), 0, (PdfObject)Rend);
            renditionAction.Add(StringTable5.Lookup(-844714477), (PdfObject)rendObj);
            var renditionObj = PdfObjectFactory.CreateReference((INodeContainer)renditionAction, renditionAction.GetStyle().GetNextObjectNumber(), 0, (PdfObject)renditionAction);
            // The action's engine object is the reference to the action dictionary, not the bare
            // dictionary.
            SetEngineObject(renditionObj);
        }


        /// <summary>
        /// Creates a Rendition Action from an existing action dictionary.
        /// </summary>
        internal RenditionAction(INamedNodeCollection actionDictionary)
        {
            Initialize(actionDictionary);
        }

        /// <summary>
        /// Gets Rendition associated with RenditionAction.
        /// </summary>
        public Rendition Rendition
        {
            get
            {
                // While the key is missing the cache stays null and the lookup is repeated on
                // every read; FromDictionary can throw here for an unrecognised subtype.
                if (rendition == null && GetActionDictionary().Contains(StringTable5.Lookup(-844714477)))
                {
                    rendition = DraneZo.Annotations.Rendition.FromDictionary(GetActionDictionary()[StringTable5.Lookup(-844714477)].AsDictionary());
                }
                return rendition;
            }
        }

        /// <summary>
        /// Gets or sets the Operation to be performed on the Rendition.
        /// </summary>
        public RenditionOperation RenditionOperation
        {
            get
            {
                // -1 stands for a missing or non-numeric entry and ends up as Undefined unless -1
                // is a defined enum value. A stored 99 that is not a member also yields Undefined.
                var intOper = -1;
                if (GetActionDictionary() != null)
                {
                    if (GetActionDictionary().Contains(StringTable5.Lookup(-844180733)) && GetActionDictionary()[StringTable5.Lookup(-844180733)].AsNumber() != null)
                    {
                        intOper = GetActionDictionary()[StringTable5.Lookup(-844180733)].AsNumber().ToInt32();
                    }
                }
                var eRenditionOperationValue = RenditionOperation.Undefined;
                if (Enum.IsDefined(typeof(RenditionOperation), (int)intOper))
                {
                    eRenditionOperationValue = (RenditionOperation)intOper;
                }
                return eRenditionOperationValue;
            }
            set
            {
                if (GetActionDictionary() != null)
                {
                    // The enum's integer value is stored as a number; with no action dictionary
                    // the assignment is silently dropped.
                    GetActionDictionary().Set(StringTable5.Lookup(-844180733), (PdfObject)new PdfNumber((double)(int)value));
                }
            }
        }

        /// <summary>
        /// Gets or sets the JavaScript to execute.
        /// </summary>
        public string JavaScript
        {
            get
            {
                string javaScript = null;
                if (GetActionDictionary() != null)
                {
                    // The string form is tried first, then a stream under the same key; stream
                    // bytes are decoded as ASCII, so bytes above 127 become '?'.
                    javaScript = PdfUtilities.ReadStringItem(GetActionDictionary(), StringTable5.Lookup(-844184498));
                    if (javaScript == null)
                    {
                        Stream stream = PdfUtilities.ReadStreamItem(GetActionDictionary(), StringTable5.Lookup(-844184498));
                        if (stream != null)
                        {
                            javaScript = new string(System.Text.Encoding.ASCII.GetChars(PdfUtilities.ReadStreamToBytes(stream)));
                        }
                    }
                }
                return javaScript;
            }
            set
            {
                if (GetActionDictionary() != null)
                {
                    // Always writes the string form, replacing a stream stored under the same key.
                    GetActionDictionary().Set(StringTable5.Lookup(-844184498), (PdfObject)new PdfString((INodeContainer)GetActionDictionary(), value));
                }
            }
        }
    }
}
