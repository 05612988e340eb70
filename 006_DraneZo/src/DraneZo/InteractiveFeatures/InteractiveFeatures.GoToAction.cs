namespace DraneZo.InteractiveFeatures
{
    using System;
    using PdfModel;
    using PdfErrors;
    using Helpers;
    using DraneZo.Exceptions;

    /// <summary>
    /// Represents GoToAction class for PDF documents.
    /// </summary>
    /// <example>
    /// For example, we have to go to a page of the document when the link is pressed.
    /// <para>1) To do it we have to create a GoToAction object:</para>
    ///  <code>
    /// GoToAction gotoAction = new GoToAction( page ); 
    /// </code>
    /// <para>2) Now, we can fill the gotoAction object with the destination that we want to go to:</para>
    /// <code>
    /// gotoAction.Destination = eDestin;
    /// </code>
    /// where 'eDestin' is ExplicitDestination object that describes page which will be opened.
    /// <para>3) After we have created a gotoAction object,
    /// we can attach it to a link annotation of the page. To do it:</para>
    /// <code>
    /// Rectangle rect = new Rectangle(0, 100, 200, 600);
    /// LinkAnnotation lnkAnnotGoToPage = new LinkAnnotation( page, rect );
    /// lnkAnnotGoToPage.Action = gotoAction;
    /// page.Annotations.Add( lnkAnnotGoToPage );
    /// </code>
    /// </example>
    /// <seealso cref="LinkAnnotation"/>
    /// <seealso cref="ExplicitDestination"/>
    /// <seealso cref="IAppointment"/>
    public class GoToAction : PdfAction
    {
        #region Properties

        /// <summary>
        /// Gets and sets the description of the destination
        /// view to jump to.
        /// </summary>
        public virtual IAppointment Destination
        {
            get	
            {
                // Null when the action dictionary has no "D" entry.
                IPdfValue type = this.method_0().imethod_43( "D" );
                if ( type != null )
                {
                    return DestinationParser.smethod_0( type );
                }
                return null;
            }
            set	
            { 
                // A null value also fails the cast, so it raises NotImplementedException like any
                // non-explicit destination.
                ExplicitDestination destin = value as ExplicitDestination;
                if ( destin != null )
                {
                    // GoTo needs a reference to a page object. A destination whose first element
                    // is an integer page number is rejected before "D" is written, so the current
                    // destination stays in place.
                    if ( destin.GetDestinationArray()[0] is IIntegerObject )
                    {
                        throw new ApplicationException("The destination of GoToAction must refer to page object not page number.");
                    }
                }
                else
                {
                    throw new NotImplementedException( "Only Explicit Destination is implemented." );
                }
                method_0().imethod_46( "D", destin.GetDestinationArray() );
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Inits the GoToAction instance.
        /// </summary>
        /// <param name="page">Reference of page.</param>
        [Obsolete("Use constructor with DraneZo.Page parameter instead of this one. Reason: if to use this constructor there is the problem with the document when to resave it in Adobe Acrobat.")]
        public GoToAction( Int32 page )
            : this( ExplicitDestination.CreateDestination( page, ExplicitDestinationType.Fit, new double[0] ) )
        { }

        /// <summary>
        /// Inits the GoToAction instance.
        /// </summary>
        /// <param name="page">Reference of page.</param>
        public GoToAction( Page page )
            : this( page, ExplicitDestinationType.Fit, new double[0] )
        { }

        /// <summary>
        /// Inits the GoToAction instance.
        /// </summary>
        /// <param name="page">Reference of page.</param>
        /// <param name="type">Type of destination.</param>
        /// <param name="values">Additional parameters for destination defined by the type.</param>
        public GoToAction( Page page, ExplicitDestinationType type, params double[] values )
        {
            // Builds a new action dictionary with S = GoTo and D made from page, type and values.
            // The default Fit type takes no extra values, hence the empty array.
            IPdfContext dict = new PdfContext(  );
            method_1( new PdfDictionary( dict ) );
            method_0().imethod_50( "S", new PdfName( "GoTo" ) );
            method_0().imethod_50( "D", ExplicitDestination.CreateDestination( page, type, values ).GetDestinationArray() );
        }

        /// <summary>
        /// Inits the GoToAction instance.
        /// </summary>
        /// <param name="destination">Destination.</param>
        public GoToAction( ExplicitDestination destination )
        {
            // Same layout as the page constructor, but the destination array is taken as given.
            // The page-number check in the Destination setter is not applied here, and the
            // obsolete page-number constructors also end up here.
            IPdfContext dict = new PdfContext(  );
            method_1( new PdfDictionary( dict ) );
            method_0().imethod_50( "S", new PdfName( "GoTo" ) );
            method_0().imethod_50( "D", destination.GetDestinationArray() );
        }

        /// <summary>
        /// Inits the GoToAction instance.
        /// </summary>
        [Obsolete("Use constructors with parameters.")]
		public GoToAction(  ) : this( 1 ) 
        {
        }
        #endregion

        #region Internal constructors
        /// <summary>
        /// Wraps an already loaded dictionary as it is; S and D are neither added nor checked.
        /// </summary>
        internal GoToAction( IPdfDictionary loaded )
        {
            method_1( loaded );
        }
        #endregion
    }
}
