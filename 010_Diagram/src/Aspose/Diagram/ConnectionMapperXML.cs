using System;

namespace Aspose.Diagram
{
	internal class ConnectionMapperXML : ir
	{
		private Connection m_Connection;

		public ConnectionMapperXML(Connection connection, asw xmlHelper)
			: base(connection.vzh(), xmlHelper)
		{
			this.m_Connection = connection;
		}

		protected override void FillKeyFunc()
		{
			// The first two registrations and the last one are identical to those in
			// ControlMapperXML, so a change to one of these shared keys has to be made in both
			// mappers.
			this.usc().lro(bcd.pjn(197527362), new bbh[] { new bbh(this, bcd.pjn(197527370)), new bbh(this, bcd.pjn(197527390)) });
			this.usc().lro(bcd.pjn(197527394), new bbh[] { new bbh(this, bcd.pjn(197527402)), new bbh(this, bcd.pjn(197527422)) });
			this.usc().lro(bcd.pjn(197537817), new bbh[] { new bbh(this, bcd.pjn(197541090)), new bbh(this, bcd.pjn(197541109)) });
			this.usc().lro(bcd.pjn(197537836), new bbh[] { new bbh(this, bcd.pjn(197540868)), new bbh(this, bcd.pjn(197540887)) });
			this.usc().lro(bcd.pjn(197537843), new bbh[] { new bbh(this, bcd.pjn(197540902)), new bbh(this, bcd.pjn(197540905)) });
			this.usc().lro(bcd.pjn(197537862), new bbh[] { new bbh(this, bcd.pjn(197540920)), new bbh(this, bcd.pjn(197540950)) });
			this.usc().lro(bcd.pjn(197537864), new bbh[] { new bbh(this, bcd.pjn(197540964)), new bbh(this, bcd.pjn(197540981)) });
		}

		protected override void ReadAttributes()
		{
			// Each property is passed to sgb with its key and replaced by the result. The Name,
			// NameU, ID and Del keys are the same values SaveAttributes writes under.
			this.m_Connection.IX = this.usa().sgb(bcd.pjn(197532343), this.m_Connection.IX);
			this.m_Connection.Name = this.usa().sgb(bcd.pjn(197532348), this.m_Connection.Name);
			this.m_Connection.NameU = this.usa().sgb(bcd.pjn(197532355), this.m_Connection.NameU);
			this.m_Connection.ID = this.usa().sgb(bcd.pjn(197532375), this.m_Connection.ID);
			this.m_Connection.Del = this.usa().sgb(bcd.pjn(197532380), this.m_Connection.Del);
		}

		protected override void SaveAttributes()
		{
			this.usb().uuh(bcd.pjn(197532348), this.m_Connection.Name);
			this.usb().uuh(bcd.pjn(197532355), this.m_Connection.NameU);
			this.usb().uuh(bcd.pjn(197532375), this.m_Connection.ID);
			this.usb().uuh(bcd.pjn(197532380), this.m_Connection.Del);
		}

		public void LoadX()
		{
			this.esa(this.m_Connection.X);
		}

		public void LoadY()
		{
			this.esa(this.m_Connection.Y);
		}

		public void LoadDirX()
		{
			this.esa(this.m_Connection.DirX);
		}

		public void LoadDirY()
		{
			this.esa(this.m_Connection.DirY);
		}

		public void LoadType()
		{
			// esa runs on the Ufe part first, then sgi supplies the int cast to the enum. C#
			// accepts any int in this cast, so a number with no named TypeConnectionValue member
			// is kept as it is.
			this.esa(this.m_Connection.Type.Ufe);
			this.m_Connection.Type.Value=(TypeConnectionValue)this.usa().sgi();
		}

		public void LoadAutoGen()
		{
			this.esa(this.m_Connection.AutoGen);
		}

		public void LoadPrompt()
		{
			this.esa(this.m_Connection.Prompt);
		}

		public void SaveX(string element)
		{
			this.esa(element, this.m_Connection.X);
		}

		public void SaveY(string element)
		{
			this.esa(element, this.m_Connection.Y);
		}

		public void SaveDirX(string element)
		{
			this.esa(element, this.m_Connection.DirX);
		}

		public void SaveDirY(string element)
		{
			this.esa(element, this.m_Connection.DirY);
		}

		public void SaveType(string element)
		{
			// The enum is written as its int value next to Ufe, the form LoadType reads back.
			this.esa(element, this.m_Connection.Type.Ufe, (int)this.m_Connection.Type.Value);
		}

		public void SaveAutoGen(string element)
		{
			this.esa(element, this.m_Connection.AutoGen);
		}

		public void SavePrompt(string element)
		{
			this.esa(element, this.m_Connection.Prompt);
		}
	}
}
