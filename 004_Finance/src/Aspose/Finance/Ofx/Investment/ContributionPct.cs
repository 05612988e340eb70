/*
 * A plain pair of a ContributionPctTypeEnum kind and its unparsed text value. ContributionSecurity
 * creates these while parsing and writes each kind's enum member name as the element name.
 */
namespace Aspose.Finance.Ofx.Investment
{
	public class ContributionPct
	{
		private ContributionPctTypeEnum type;

		private string value;

		public ContributionPctTypeEnum Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		public string Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}

		public ContributionPct()
		{
		}

		internal ContributionPct(ContributionPctTypeEnum type, string value)
		{
			this.type = type;
			this.value = value;
		}
	}
}
