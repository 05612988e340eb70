namespace Aspose.Diagram
{
	internal class ControlMapperXML : ir
	{
		private Control m_Control;

		public ControlMapperXML(Control control, asw xmlHelper)
			: base(control.wat(), xmlHelper)
		{
			this.m_Control = control;
		}

		protected override void FillKeyFunc()
		{
			// The first two registrations and the last one repeat those of ConnectionMapperXML
			// exactly, so these keys should change in both places together.
			this.usc().lro(bcd.pjn(197527362), new bbh[] { new bbh(this, bcd.pjn(197527370)), new bbh(this, bcd.pjn(197527390)) });
			this.usc().lro(bcd.pjn(197527394), new bbh[] { new bbh(this, bcd.pjn(197527402)), new bbh(this, bcd.pjn(197527422)) });
			this.usc().lro(bcd.pjn(197541825), new bbh[] { new bbh(this, bcd.pjn(197539952)), new bbh(this, bcd.pjn(197535619)) });
			this.usc().lro(bcd.pjn(197541844), new bbh[] { new bbh(this, bcd.pjn(197535634)), new bbh(this, bcd.pjn(197535653)) });
			this.usc().lro(bcd.pjn(197541851), new bbh[] { new bbh(this, bcd.pjn(197535668)), new bbh(this, bcd.pjn(197535687)) });
			this.usc().lro(bcd.pjn(197541870), new bbh[] { new bbh(this, bcd.pjn(197535702)), new bbh(this, bcd.pjn(197535705)) });
			this.usc().lro(bcd.pjn(197541877), new bbh[] { new bbh(this, bcd.pjn(197535720)), new bbh(this, bcd.pjn(197535494)) });
			this.usc().lro(bcd.pjn(197537864), new bbh[] { new bbh(this, bcd.pjn(197540964)), new bbh(this, bcd.pjn(197540981)) });
		}

		protected override void ReadAttributes()
		{
			// Each property is replaced by sgb's result for its key, with its present value passed
			// in alongside.
			this.m_Control.IX = this.usa().sgb(bcd.pjn(197532343), this.m_Control.IX);
			this.m_Control.Name = this.usa().sgb(bcd.pjn(197532348), this.m_Control.Name);
			this.m_Control.NameU = this.usa().sgb(bcd.pjn(197532355), this.m_Control.NameU);
			this.m_Control.ID = this.usa().sgb(bcd.pjn(197532375), this.m_Control.ID);
			this.m_Control.Del = this.usa().sgb(bcd.pjn(197532380), this.m_Control.Del);
		}

		protected override void SaveAttributes()
		{
			// These are the same five keys ReadAttributes reads, so a key changed in one method
			// must change in the other.
			this.usb().uuh(bcd.pjn(197532343), this.m_Control.IX);
			this.usb().uuh(bcd.pjn(197532348), this.m_Control.Name);
			this.usb().uuh(bcd.pjn(197532355), this.m_Control.NameU);
			this.usb().uuh(bcd.pjn(197532375), this.m_Control.ID);
			this.usb().uuh(bcd.pjn(197532380), this.m_Control.Del);
		}

		public void LoadX()
		{
			this.esa(this.m_Control.X);
		}

		public void LoadY()
		{
			this.esa(this.m_Control.Y);
		}

		public void LoadXDyn()
		{
			this.esa(this.m_Control.XDyn);
		}

		public void LoadYDyn()
		{
			this.esa(this.m_Control.YDyn);
		}

		public void LoadXCon()
		{
			// Ufe goes through esa before sgi is read, and this order is kept in both Con loaders.
			// An int with no named ConValue member still casts without error.
			this.esa(this.m_Control.XCon.Ufe);
			this.m_Control.XCon.Value=(ConValue)this.usa().sgi();
		}

		public void LoadYCon()
		{
			this.esa(this.m_Control.YCon.Ufe);
			this.m_Control.YCon.Value=(ConValue)this.usa().sgi();
		}

		public void LoadCanGlue()
		{
			this.esa(this.m_Control.CanGlue);
		}

		public void LoadPrompt()
		{
			this.esa(this.m_Control.Prompt);
		}

		public void SaveX(string element)
		{
			this.esa(element, this.m_Control.X);
		}

		public void SaveY(string element)
		{
			this.esa(element, this.m_Control.Y);
		}

		public void SaveXDyn(string element)
		{
			this.esa(element, this.m_Control.XDyn);
		}

		public void SaveYDyn(string element)
		{
			this.esa(element, this.m_Control.YDyn);
		}

		public void SaveXCon(string element)
		{
			// XCon and YCon each write their own Ufe and int value through the three-argument esa
			// form.
			this.esa(element, this.m_Control.XCon.Ufe, (int)this.m_Control.XCon.Value);
		}

		public void SaveYCon(string element)
		{
			this.esa(element, this.m_Control.YCon.Ufe, (int)this.m_Control.YCon.Value);
		}

		public void SaveCanGlue(string element)
		{
			this.esa(element, this.m_Control.CanGlue);
		}

		public void SavePrompt(string element)
		{
			this.esa(element, this.m_Control.Prompt);
		}
	}
}
