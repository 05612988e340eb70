/*
 * Maps an XForm's position, size, local pin, angle, flip and resize settings onto the base class.
 * The constructor passes xForm.vcy() and the xmlHelper to the base, stores the XForm, then calls
 * FillKeyFunc. FillKeyFunc adds ten entries through base.gmq(), the same count as the Load
 * methods. Each entry pairs an afj.ivy key with a zg holding this mapper and another afj.ivy
 * value. Every Load method hands one XForm property to base.gmq.
 */
namespace Aspose.Diagram
{
	internal class XFormMapperVsdx : sr
	{
		public XFormMapperVsdx(XForm xForm, bji xmlHelper) : base(xForm.vcy(), xmlHelper)
		{
			this.m_xForm = xForm;
			this.FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			// Every entry passes this mapper into its zg, so the entries refer back to this
			// instance and its stored XForm.
			base.gmq().nlf(afj.ivy(-248661771), new zg[] { new zg(this, afj.ivy(-248571252)) });
			base.gmq().nlf(afj.ivy(-248661784), new zg[] { new zg(this, afj.ivy(-248571201)) });
			base.gmq().nlf(afj.ivy(-248661985), new zg[] { new zg(this, afj.ivy(-248571218)) });
			base.gmq().nlf(afj.ivy(-248661997), new zg[] { new zg(this, afj.ivy(-248571170)) });
			base.gmq().nlf(afj.ivy(-248662012), new zg[] { new zg(this, afj.ivy(-248571185)) });
			base.gmq().nlf(afj.ivy(-248661962), new zg[] { new zg(this, afj.ivy(-248571139)) });
			base.gmq().nlf(afj.ivy(-248661976), new zg[] { new zg(this, afj.ivy(-248571157)) });
			base.gmq().nlf(afj.ivy(-248661924), new zg[] { new zg(this, afj.ivy(-248571365)) });
			base.gmq().nlf(afj.ivy(-248661936), new zg[] { new zg(this, afj.ivy(-248571381)) });
			base.gmq().nlf(afj.ivy(-248661948), new zg[] { new zg(this, afj.ivy(-248571333)) });
		}

		public void LoadPinX()
		{
			base.gmq(this.m_xForm.PinX);
		}

		public void LoadPinY()
		{
			base.gmq(this.m_xForm.PinY);
		}

		public void LoadWidth()
		{
			base.gmq(this.m_xForm.Width);
		}

		public void LoadHeight()
		{
			base.gmq(this.m_xForm.Height);
		}

		public void LoadLocPinX()
		{
			base.gmq(this.m_xForm.LocPinX);
		}

		public void LoadLocPinY()
		{
			base.gmq(this.m_xForm.LocPinY);
		}

		public void LoadAngle()
		{
			base.gmq(this.m_xForm.Angle);
		}

		public void LoadFlipX()
		{
			base.gmq(this.m_xForm.FlipX);
		}

		public void LoadFlipY()
		{
			base.gmq(this.m_xForm.FlipY);
		}

		public void LoadResizeMode()
		{
			base.gmq(this.m_xForm.ResizeMode.Ufe);
			// The integer comes from base.gms().qtu with int.MinValue as the second argument. The
			// C# cast to ResizeModeValue does not check that the integer is a defined enum member.
			this.m_xForm.ResizeMode.Value = (ResizeModeValue)base.gms().qtu(afj.ivy(-248696840), int.MinValue);
		}

		private XForm m_xForm;
	}
}
