namespace DraneZo.InteractiveFeatures.Annotations
{
    using System;
    using PdfModel;
    using PdfErrors;
    using Helpers;

    /// <summary>
    /// The link annotation represents either a hypertext link
    /// to a destination elsewhere in the document or an action
    /// to be performed.
    /// </summary>
    /// <remarks>
    /// The class link annotation represents either a hypertext link
    /// to a destination elsewhere in the document or an action
    /// to be performed.
    /// <para>
    /// LinkAnnotation object can be "contained" for the Page object
    /// by the using Annotations property of the Page class.
    /// </para>
    /// <para>
    /// For constructing Appointment instance for destination of the link can be used class ExplicitDestination.
    /// </para>
    /// <para>
    /// Action of the link can be desined by the using GoToURI,
    /// GoToAction or JavascriptAction object.
    /// </para>
    /// </remarks>
    public sealed class LinkAnnotation : Annotation
    {
        #region Fields

        /// <summary>
        /// These mirror the "A" and "Dest" entries of the annotation dictionary. They are read from
        /// those entries when loading and written back by the setters.
        /// </summary>
        private PdfAction action;
        private IAppointment destination;
        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the action performed when the link annotation is activated.
        /// </summary>
        /// <remarks>
        /// Action performed when the link annotation is activated.<see cref="PdfAction"/>
        /// </remarks>
        public PdfAction Action
        {
            get { return action; }
            set	
            { 
                // value must not be null. A null value makes value.method_0() throw before the
                // field is changed, and the dictionary keeps its old "A" entry.
                if ( value.method_0() == null )
                {
                    GetEngineDictionary().imethod_50( "A", value.method_0() );
                }
                else
                {
                    GetEngineDictionary().imethod_50( "A", value.method_0() );
                }
                action = value;
            }
        }
        /// <summary>
        /// Gets and sets the destination of the hypertext link.
        /// </summary>
        /// <remarks>
        /// Destination of the hypertext link can be defined only
        /// in explicit form, that is,
        /// the document cannot rely on the use of named destinations.
        /// <para>
        /// For constructing Appointment instance for
        /// destination of the link can be used class ExplicitDestination.
        /// </para>
        /// </remarks>
        public IAppointment Destination
        {
            get { return destination; }
            set	
            {
                // Only an ExplicitDestination can be written. Any other type, or null, makes the
                // cast yield null and the call throw, before the field is changed.
                this.GetEngineDictionary().imethod_50( "Dest", (value as ExplicitDestination).GetDestinationArray() );
                destination = value;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Accepts the AnnotationSelector visitor to get selected annotation.
        /// </summary>
        /// <param name="visitor">AnnotationSelector object.</param>
        public override void Accept( AnnotationSelector visitor )
        {
            // Double dispatch, so the visitor's overload for LinkAnnotation is the one chosen.
            visitor.Visit( this );
        }
        #endregion

        #region Auxulary constructors

        internal LinkAnnotation( IAnnotationDictionary loadedAnnot, Document document ) : base( loadedAnnot, document )
        {
            // With no underlying dictionary there is nothing to read, and Action and Destination
            // stay null.
            IPdfDictionary dict = loadedAnnot.imethod_18();
            if ( dict == null )
            {
                return;
            }
            // Both entries are optional; a missing one leaves its field null.
            if ( dict.imethod_47( "A" ) )
            {
                action = PdfAction.smethod_0( dict.imethod_43( "A" ).imethod_18() );
            }
            if ( dict.imethod_47( "Dest" ) )
            {
                destination = DestinationParser.smethod_0( dict.imethod_43( "Dest" ) );
            }
        }
        #endregion

        #region Contructor

        /// <summary>
        /// Creates LinkAnnotation instance.
        /// </summary>
        /// <param name="page">Page.</param>
        /// <param name="rect">Annotation rectangle.</param>
        public LinkAnnotation( Page page, Rectangle rect ) : base( page, rect )
        {
            // Subtype Link is what marks this dictionary as a link annotation for PDF readers.
            this.GetEngineDictionary().imethod_50( "Subtype", new PdfName( "Link" ) );
            if ( action != null )
            {
                GetEngineDictionary().imethod_50( "A", action.method_0() );
            }
            if ( destination != null && destination is ExplicitDestination )
            {
                GetEngineDictionary().imethod_50( "Dest", (destination as ExplicitDestination).GetDestinationArray() );
            }
        }
        #endregion

        #region Highlighting property

        /// <summary>
        /// The annotation's highlighting mode,
        /// the visual effect that should be used when
        /// the mouse button is pressed or held down inside its active area.
        /// </summary>
        /// <remarks>
        /// The annotation's highlighting mode, the visual effect that should
        /// be used when the mouse button is pressed or held down inside its
        /// active area.
        /// <para>
        /// Highlighting mode porperty determinate visual representation of
        /// the link at mouse click.
        /// </para>
        /// </remarks>
        public HighlightingMode Highlighting
        {
            get	
            {
                // Reads the "H" entry and converts it to a HighlightingMode. The setter writes it
                // back as a PDF name.
                return HighlightingConverter.smethod_1( PdfDictionaryHelper.smethod_1( GetEngineDictionary(), "H" ) );
            }
            set	
            { 
                GetEngineDictionary().imethod_46( "H", new PdfName( HighlightingConverter.smethod_0( value ) ) ); 
            }
        }
        #endregion

    }
}
