/*
 * Maps the foreign-object section of a sheet to and from XML. The Del attribute is read and
 * written directly. The four image cells (X and Y offset, width and height) are registered by name
 * and handled by Load and Save methods on this class, which pass the matching cell of the model to
 * the base class helpers.
 */
namespace Aspose.Diagram
{
	internal class ForeignMapperXML : SheetMapperXML
	{
		private Foreign m_Foreign;

		public ForeignMapperXML( Foreign foreign, XmlHelper xmlHelper )
			: base( foreign.Intersperses, xmlHelper )
		{
			m_Foreign = foreign;
		}

		protected override void FillKeyFunc()
		{
			// Each key gets a two-entry array whose entries are built from the same name, and that
			// name matches a LoadX/SaveX method pair below.
			KeyFuncs.Add( "ImgOffsetX", new GeneralKeyFunc[] {
			                                            	new GeneralKeyFunc( this, "ImgOffsetX" ), new GeneralKeyFunc( this, "ImgOffsetX" )
			                                            } );
			KeyFuncs.Add( "ImgOffsetY", new GeneralKeyFunc[] {
			                                             	new GeneralKeyFunc( this, "ImgOffsetY" ), new GeneralKeyFunc( this, "ImgOffsetY" )
			                                             } );
			KeyFuncs.Add( "ImgWidth", new GeneralKeyFunc[] {
			                                                	new GeneralKeyFunc( this, "ImgWidth" ), new GeneralKeyFunc( this, "ImgWidth" )
			                                                } );
			KeyFuncs.Add( "ImgHeight", new GeneralKeyFunc[] {
			                                               	new GeneralKeyFunc( this, "ImgHeight" ), new GeneralKeyFunc( this, "ImgHeight" )
			                                               } );
		}

		protected override void ReadAttributes()
		{
			// If the Del attribute is absent, the model keeps its current value.
			m_Foreign.Del = Reader.GetAttribute( "Del", m_Foreign.Del );
		}

		protected override void SaveAttributes()
		{
			Writer.Attribute( "Del", m_Foreign.Del );
		}

		public void LoadImgOffsetX()
		{
			Load( m_Foreign.ImgOffsetX );
		}

		public void LoadImgOffsetY()
		{
			Load( m_Foreign.ImgOffsetY );
		}

		public void LoadImgWidth()
		{
			Load( m_Foreign.ImgWidth );
		}

		public void LoadImgHeight()
		{
			Load( m_Foreign.ImgHeight );
		}

		/// <summary>
		/// element is passed unchanged to the base Save along with the cell.
		/// </summary>
		public void SaveImgOffsetX( string element )
		{
			Save( element, m_Foreign.ImgOffsetX );
		}

		public void SaveImgOffsetY( string element )
		{
			Save( element, m_Foreign.ImgOffsetY );
		}

		public void SaveImgWidth( string element )
		{
			Save( element, m_Foreign.ImgWidth );
		}

		public void SaveImgHeight( string element )
		{
			Save( element, m_Foreign.ImgHeight );
		}
	}
}
