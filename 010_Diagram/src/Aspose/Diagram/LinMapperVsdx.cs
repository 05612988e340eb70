/*
 * Overrides ReadAttributes to add the IX attribute, with fallback 0, and the UNIQUEID boolean,
 * with fallback False, to the Lin. FillKeyFunc registers no handlers.
 */
namespace Aspose.Diagram
{
	internal class LinMapperVsdx : XmlMapper
	{
		private Lin m_Lin;

		public LinMapperVsdx(Lin lin, XmlHelper xmlHelper) : base(lin.GetIndex(), xmlHelper)
		{
			this.m_Lin = lin;
			this.FillKeyFunc();
		}

		protected override void ReadAttributes()
		{
			this.m_Lin.AddAttribute(this.m_Attributes.ReadIntegerAttribute(LinNames.IX, 0));
			this.m_Lin.AddAttribute(this.m_Attributes.ReadBooleanAttribute(LinNames.UNIQUEID, BOOL.False));
		}

		protected void FillKeyFunc()
		{
		}
	}
}
