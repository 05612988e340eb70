/*
 * A plain pair of a ContributionAmtTypeEnum kind and its raw text value. ContributionSecurity
 * creates these while parsing and writes each kind's enum name as the element name.
 */
namespace Aspose.Finance.Ofx.Investment
{
	public class ContributionAmt
	{
		private ContributionAmtTypeEnum type;

		private string value;

		public ContributionAmtTypeEnum Type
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

		public ContributionAmt()
		{
		}

		internal ContributionAmt(ContributionAmtTypeEnum type, string value)
		{
			this.type = type;
			this.value = value;
		}
	}
}
