using System;
using Aspose.Diagram;

	/// <summary>
	/// Provide common methods and properties for manipulation with values represent in ShapeSheet cells
	/// </summary>
	internal abstract partial class PropertyValue
	{
        private readonly int typeCode;
        private Type valueType;
        /// <summary>
        /// Boxed get and set of the value; SetValue3 casts, so a wrong boxed type throws.
        /// </summary>
        public abstract object GetValue5();

        public abstract void SetValue3(object e);
        public abstract PropertyValue CopyFrom(PropertyValue e);

        public abstract PropertyValue Clone();

        protected PropertyValue(int e)
		{
			this.typeCode = e;
		}
	}
