/*
 * Maps an XForm1D's BeginX, BeginY, EndX and EndY onto the base class. The constructor hands the
 * base the result of xForm1D.vdj() plus the xmlHelper, keeps the XForm1D, then calls FillKeyFunc.
 * FillKeyFunc adds four entries through base.gmq(). Each entry pairs an afj.ivy key with a zg
 * built from this mapper and a second afj.ivy value.
 */
namespace Aspose.Diagram
{
	internal class XForm1DMapperVsdx : sr
	{
		public XForm1DMapperVsdx(XForm1D xForm1D, bji xmlHelper) : base(xForm1D.vdj(), xmlHelper)
		{
			this.m_XForm1D = xForm1D;
			this.FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			base.gmq().nlf(afj.ivy(-248708214), new zg[] { new zg(this, afj.ivy(-248572660)) });
			base.gmq().nlf(afj.ivy(-248708161), new zg[] { new zg(this, afj.ivy(-248572611)) });
			base.gmq().nlf(afj.ivy(-248708176), new zg[] { new zg(this, afj.ivy(-248572630)) });
			base.gmq().nlf(afj.ivy(-248708185), new zg[] { new zg(this, afj.ivy(-248572579)) });
		}

		public void LoadBeginX()
		{
			// Each Load method passes one property of the stored XForm1D to base.gmq, so m_XForm1D
			// must be set before any Load runs.
			base.gmq(this.m_XForm1D.BeginX);
		}

		public void LoadBeginY()
		{
			base.gmq(this.m_XForm1D.BeginY);
		}

		public void LoadEndX()
		{
			base.gmq(this.m_XForm1D.EndX);
		}

		public void LoadEndY()
		{
			base.gmq(this.m_XForm1D.EndY);
		}

		private XForm1D m_XForm1D;
	}
}
