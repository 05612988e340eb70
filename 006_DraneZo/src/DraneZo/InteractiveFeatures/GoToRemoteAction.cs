using System;
using DorroNix;
using PdfModel;

namespace DraneZo.InteractiveFeatures
{
    /// <summary>
    /// Performs interactive change of current document to another one specified by URL. This may
    /// also be applied to list items used as bookmark destinations
    /// </summary>
    public sealed class GoToRemoteAction : GoToAction
    {

        /// <summary>
        /// Stores a reference to a file specification
        /// </summary>
        public FileSpecification File
        {
            // Builds a new wrapper on every read, so changes made to the returned object are not
            // stored unless it is assigned back.
            get
            {
                if (GetDictionary().ContainsKey("F"))
                    return new FileSpecification(GetDictionary()["F"]);
                return null;
            }
            set
            {
                // Changes only an existing file specification dictionary. When F is a plain
                // string, or missing, the assignment does nothing.
                if (GetDictionary().ContainsKey("F"))
                {
                    IPdfDictionary fsDict = GetDictionary().GetIndirect("F").ToDictionary();
                    if (fsDict != null)
                    {
                        IDateValue fs = new PdfString((IPdfContext)GetDictionary(), value.Name);
                        // Only the F and UF entries that already exist are overwritten, so no new
                        // keys are added.
                        if (fsDict.ContainsKey("F"))
                            fsDict.Update("F", fs);
                        if (fsDict.ContainsKey("UF"))
                            fsDict.Update("UF", fs);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether document should be opened in a new window.
        /// </summary>
        /// <remarks>This setting may be gnored by certain viewer applications.
        /// </remarks>
        public ExtendedBoolean NewWindow
        {
            get
            {
                if (GetDictionary().ContainsKey("NewWindow"))
                {
                    // A stored true or false maps to True or False, and a missing key maps to
                    // Undefined.
                    if (GetDictionary().GetIndirect("NewWindow").ToBoolean().GetValue() == false)
                        return ExtendedBoolean.False;
                    else
                        return ExtendedBoolean.True;
                }
                else
                {
                    return ExtendedBoolean.Undefined;
                }
            }
            set
            {
                // Setting Undefined removes the key instead of storing false, so viewers fall back
                // to their own default.
                if (value == ExtendedBoolean.Undefined)
                {
                    GetDictionary().Remove("NewWindow");
                }
                else
                {
                    bool val = value == ExtendedBoolean.True;
                    GetDictionary().Update("NewWindow", new PdfBoolean(val));
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GoToRemoteAction"/> class.
        /// </summary>
        /// <param name="remotePdf">A path to remote PDF document.</param>
        /// <param name="remotePageNumber">A 1-based number of page in remote document.</param>
        public GoToRemoteAction(string remotePdf, int remotePageNumber)
            : this(remotePdf, new FitExplicitDestination(remotePageNumber))
        {
        }

        ///<summary>
        ///Initializes a new instance of the <see cref="GoToRemoteAction"/> class.
        ///</summary>
        ///<param name="remotePdf">A path to remote PDF document.</param>
        ///<param name="destination">Explicit destination in remote document.</param>
        public GoToRemoteAction(string remotePdf, ExplicitDestination destination)
            : base(destination)
        {
            // The base constructor writes the destination, and this call replaces the action type
            // with GoToR.
            GetDictionary().Update("S", new PdfName("GoToR"));
            GetDictionary().Add("F", new PdfString((IPdfContext)GetDictionary(), remotePdf));
        }

        internal GoToRemoteAction(IPdfDictionary dict) : base(dict){}

        /// <summary>
        /// Gets or sets explicit destination.
        /// </summary>
        /// <value>
        /// Destination must be an <see cref="ExplicitDestination"/> class since named destination 
        /// can point to pages in local document only.
        /// </value>
        public override IAppointment Destination
        {
            get
            {
                return base.Destination;
            }
            // Only explicit destinations are accepted, because a named destination points into the
            // local document only.
            set
            {
                ExplicitDestination exp = value as ExplicitDestination;
                if (exp != null)
                {
                    // A remote destination has to begin with a page number. A first element that
                    // is an object dictionary belongs to a page in this document, so it is
                    // rejected.
                    if (exp.GetDestinationArray()[0] is IAnnotationDictionary)
                        throw new ApplicationException("The destination of GoToRemoteAction must refer to remote page number not page object.");
                }
                else
                {
                    throw new NotImplementedException("Only Explicit Destination is implemented.");
                }
                GetDictionary().Update("D", exp.GetDestinationArray());
            }
        }
    }
}
