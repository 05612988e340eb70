using System.Xml;

using System;
using DraneZo.Text;
using DraneZo.Forms;
using Ap = DraneZo;
using DraneZo;

namespace DraneZo.Annotations
{
	/// <summary>
	/// Represents Caret annotation.
	/// <para>
	/// Supported Properties:
	/// </para>
	/// <para>
	/// <see cref="Ap.Annotations.CaretAnnotation.Subject" />
	/// </para>
	/// <para>
	/// <see cref="Ap.Annotations.CaretAnnotation.Title" />
	/// </para>
	/// <para>
	/// <see cref="Ap.Annotations.CaretAnnotation.StateModel" />
	/// </para>
	/// <para>
	/// <see cref="Ap.Annotations.CaretAnnotation.State" />
	/// </para>
	/// <para>
	/// <see cref="Ap.Annotations.CaretAnnotation.Hidden" />
	/// </para>
	/// <para>
	/// <see cref="Ap.Annotations.CaretAnnotation.Frame" />
	/// </para>
	/// <para>
	/// <see cref="Ap.Annotations.CaretAnnotation.Symbol" />
	/// </para>
	/// <para>
	/// <see cref="Ap.Annotations.CaretAnnotation.Color" />
	/// </para>
	/// </summary>
	public sealed class CaretAnnotation : MarkupAnnotation
	{
		internal override void WriteXfdf( XmlWriter writer ) {
	XmlWriter output;
	CaretAnnotation annotation = this;
	output = writer;
	output.WriteStartElement ( MessageLookup.GetString ( 1581218600 ) );
	annotation.WriteXfdfAttributes ( writer );
	// The frame attribute is written only when the entry exists, so an absent frame produces no
	// attribute instead of the Trivial fallback that the getter returns.
	if ( GetDictionary (  ).ContainsKey ( MessageLookup.GetString ( 1580470087 ) ) ) 
		writer.WriteAttributeString ( MessageLookup.GetString ( 1581218620 ), Frame.ToString (  ) );
	if ( GetDictionary (  ).ContainsKey ( MessageLookup.GetString ( 1581218611 ) ) )
		writer.WriteAttributeString ( MessageLookup.GetString ( 1580665779 ), CaretSymbolConverter.GetSymbolLabel ( Symbol ) );
	// Child elements come after all attributes, because XmlWriter cannot add attributes once
	// element content has started.
	WriteXfdfElements ( writer );
	writer.WriteEndElement (  );
}
		internal override void ReadXfdf( XmlReader reader ) {
	ReadXfdfAttributes ( reader );
	// Absent attributes leave the current frame and symbol unchanged.
	if ( reader.MoveToAttribute ( MessageLookup.GetString ( 1581218620 ) ) ) 
		Frame = Rectangle.Parse ( reader.GetAttribute ( MessageLookup.GetString ( 1581218620 ) ) );
	if ( reader.MoveToAttribute ( MessageLookup.GetString ( 1580665779 ) ) ) 
		Symbol = CaretSymbolConverter.ParseCaretSymbol ( (string) reader.GetAttribute ( MessageLookup.GetString ( 1580665779 ) ) );
	ReadXfdfElements ( XfdfReader.GetElements ( reader ) );
}
		/// <summary>
        /// Gets the type of annotation.
        /// </summary>
		public override AnnotationType AnnotationType { get; } = DraneZo.Annotations.AnnotationType.Caret;
		/// <summary>
		/// Gets or sets the annotation's bounding value.
		/// </summary>
		public Rectangle Frame
		{
			get 
			{
				try {
					IMutableNodeList item = ((IStreamObject) GetDictionary().GetChild ( MessageLookup.GetString ( 1580470087 ) ) ).GetSdl();
						return new Rectangle ( item[0].GetSm (  ).ToDouble (  ), item[1].GetSm (  ).ToDouble (  ), item[2].GetSm (  ).ToDouble (  ), item[3].GetSm (  ).ToDouble (  ), true );
}
				catch ( Exception ) {
						// Any failure, such as a missing entry, fewer than four numbers or a wrong
						// type, yields Rectangle.Trivial instead of throwing.
						return Rectangle.Trivial;
}
			}
			set {
		// Replaces any existing entry; value must not be null.
		GetDictionary (  ).AddChild(MessageLookup.GetString (1580470087), (IStreamObject)value.ToPdfArray(GetDictionary()) );
	}
		}
		/// <summary>
		/// Gets or sets the symbol to be used in displaying the annotation.
		/// </summary>
		public CaretSymbol Symbol
		{
	get 
	{
		CaretSymbol ret = CaretSymbolConverter.ParseCaretSymbol(CommonHelpers.GetTextEntry(GetDictionary(), MessageLookup.GetString(1581218611)));
		return ret;
	}
	set 
	{
		GetDictionary().AddChild(MessageLookup.GetString(1581218611), (IStreamObject)new PathReference(CaretSymbolConverter.GetSymbolName(value)));
	}
		}
		/// <summary>
        /// A function to apply the Operator/Visitor design pattern.
        /// </summary>
	    /// <param name="visitor"><see cref="Ap.Annotations.AnnotationSelector">AnnotationSelector</see> object.</param>
        public override void Accept( AnnotationSelector visitor ) {
	visitor.Visit(this);
}
	}
}
