/*
 * Loads a DataRecordSetCollection through the bzj base. ReadAttributes reads NextId and
 * ActiveRecordsetId. LoadDataRecordSet builds each DataRecordSet over the collection's Node, fills
 * it through a nested DataRecordSetMapperXML sharing this mapper's usa() helper, and adds it after
 * loading.
 */
namespace Aspose.Diagram
{
	internal class DataRecordSetsMapperXML : bzj
	{
		private DataRecordSetCollection m_DataRecordSets;

		public DataRecordSetsMapperXML(DataRecordSetCollection dataRecordSets, asw xmlHelper)
			: base(dataRecordSets.Node, xmlHelper)
		{
			this.m_DataRecordSets = dataRecordSets;
		}

		protected override void FillKeyFunc()
		{
			this.usc().lro(bcd.pjn(197536636), new bbh[] { new bbh(this, bcd.pjn(197548017)) });
		}

		protected override void ReadAttributes()
		{
			this.m_DataRecordSets.NextId = this.usa().sgb(bcd.pjn(197536741), this.m_DataRecordSets.NextId);
			this.m_DataRecordSets.ActiveRecordsetId = this.usa().sgb(bcd.pjn(197547785), this.m_DataRecordSets.ActiveRecordsetId);
		}

		public void LoadDataRecordSet()
		{
			DataRecordSet dataRecordSet=new DataRecordSet(this.m_DataRecordSets.Node);
			// Load runs before Add, so the collection receives the record set only after its
			// attributes and children have been read.
			new DataRecordSetMapperXML(dataRecordSet, this.usa()).Load();
			this.m_DataRecordSets.Add(dataRecordSet);
		}
	}
}
