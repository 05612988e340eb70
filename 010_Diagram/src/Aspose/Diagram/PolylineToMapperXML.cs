using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// PolylineToMapperXML class.
	/// </summary>
	internal class PolylineToMapperXML : ElementMapper
	{
		private PolylineTo m_PolylineTo;

        /// <summary>
        /// Initializes a new instance of the PolylineToMapperXML class. 
        /// </summary>
        /// <param name="polylineto">Polylineto.</param>
        /// <param name="xmlHelper">XMLHelper.</param>
        public PolylineToMapperXML(PolylineTo polylineto, XMLHelper xmlHelper) : base(polylineto.Parent, xmlHelper)
        {
            this.m_PolylineTo = polylineto;

        }
		    /// <summary>
		    /// Fills key func.
		    /// </summary>
		protected override void FillKeyFunc()
		{
			// X, Y and A each get both a load and a save function. No other cell of this element
			// is mapped.
			this.FuncSetForWrite(POLYLINE_TO.X,
				new Func(this, nameof(LoadX)),
				new Func(this, nameof(SaveX)));

			this.FuncSetForWrite(POLYLINE_TO.Y,
				new Func(this, nameof(LoadY)),
				new Func(this, nameof(SaveY)));

            this.FuncSetForWrite(POLYLINE_TO.A,
                new Func(this, nameof(LoadA)),
                new Func(this, nameof(SaveA)));
		}

		/// <summary>
		/// Reads attributes.
		/// </summary>
		protected override void ReadAttributes()
		{
            // The existing IX and Del serve as defaults when the attributes are absent from the
            // element.
            this.m_PolylineTo.IX = this.m_XMLHelper.GetAttribute(BASE.ATTR_IX, this.m_PolylineTo.IX);
            this.m_PolylineTo.Del = this.m_XMLHelper.GetAttribute(BASE.ATTR_DEL, this.m_PolylineTo.Del);
        }

        /// <summary>
        /// Saves attributes.
        /// </summary>
        protected override void SaveAttributes()
		{
            // IX and Del are written on every save, even if they were missing when loaded.
            this.m_XMLHelper.Write(BASE.ATTR_IX, this.m_PolylineTo.IX);
            this.m_XMLHelper.Write(BASE.ATTR_DEL, this.m_PolylineTo.Del);
        }

        /// <summary>
        /// Loads the x.
        /// </summary>
		public void LoadX()
		{
            // Each coordinate cell is passed whole to SaveFlag, with no conversion here.
            this.SaveFlag(this.m_PolylineTo.X);
		}

        /// <summary>
        /// Loads the y.
        /// </summary>
		public void LoadY()
		{
            this.SaveFlag(this.m_PolylineTo.Y);
        }

        /// <summary>
        /// Loads the a.
        /// </summary>
        public void LoadA()
        {
            // A is handled exactly like X and Y, so any value it holds is kept as loaded.
            this.SaveFlag(this.m_PolylineTo.A);
        }

        /// <summary>
        /// Saves the x.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveX(String element)
        {
            this.SaveElement(element, this.m_PolylineTo.X);
        }

        /// <summary>
        /// Saves the y.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveY(String element)
        {
            this.SaveElement(element, this.m_PolylineTo.Y);
        }

        /// <summary>
        /// Saves the a.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveA(String element)
        {
            // A is written with the same SaveElement overload as X and Y, without a type argument.
            this.SaveElement(element, this.m_PolylineTo.A);
        }
    }
}
