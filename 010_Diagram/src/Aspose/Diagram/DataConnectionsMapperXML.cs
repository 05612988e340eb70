/*
 * Loads a DataConnectionCollection through the bzj base. ReadAttributes reads NextID.
 * LoadDataConnection builds each DataConnection over the collection's wdp() node, fills it with an
 * aug mapper sharing this mapper's usa() helper, and only then adds it.
 */
namespace Aspose.Diagram
{
	internal class DataConnectionsMapperXML : bzj
	{
		private DataConnectionCollection m_DataConnections;

		public DataConnectionsMapperXML(DataConnectionCollection dataConnections, asw xmlHelper)
			: base(dataConnections.wdp(), xmlHelper)
		{
			this.m_DataConnections = dataConnections;
		}

		protected override void FillKeyFunc()
		{
			this.usc().lro(bcd.pjn(197536825), new bbh[] { new bbh(this, bcd.pjn(197536716)) });
		}

		protected override void ReadAttributes()
		{
			this.m_DataConnections.NextID = this.usa().sgb(bcd.pjn(197536741), this.m_DataConnections.NextID);
		}

		public void LoadDataConnection()
		{
			DataConnection dataConnection=new DataConnection(this.m_DataConnections.wdp());
			new aug(dataConnection, this.usa()).Load();
			this.m_DataConnections.Add(dataConnection);
		}
	}
}
