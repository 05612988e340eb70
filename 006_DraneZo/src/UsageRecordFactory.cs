/*
 * Builds a usage report with up to two records, one for each positive amount, each filled in by
 * CreateUsage from the subscription.
 */
using System;
using System.Collections.Generic;
#pragma warning disable CS1574,CS1584
internal sealed class UsageRecordFactory
{
	public UsageReport BuildUsages(UsageSubscription A_1, decimal A_2, long A_3)
	{
		UsageReport report = new UsageReport();
		// The count record comes first; when both amounts are zero or negative the report is empty
		// and the subscription is never checked.
		if (A_3 > 0L)
		{
			report.Usages.Add(this.CreateUsage(A_1, StringTable5.Lookup(-843610593), A_3));
		}
		if (A_2 > 0m)
		{
			// The decimal is scaled by 1048576 and rounded to a whole number with to-even
			// rounding: 1.5 gives 1572864, and 0.0000005 gives 0.524288, which rounds to 1.
			report.Usages.Add(this.CreateUsage(A_1, StringTable5.Lookup(-843610574), (long)global::System.Math.Round(A_2 * new decimal(1048576), 0)));
		}
		return report;
	}

	private UsageRecord CreateUsage(UsageSubscription A_1, string A_2, long A_3)
	{
		// A null subscription throws only when a record is actually built.
		if (A_1 == null)
		{
			throw new global::System.Exception(StringTable5.Lookup(-843610422));
		}
		// Start and end times are read from the clock separately, so they may differ slightly, and
		// the duration is fixed at 0.
		return new UsageRecord
		{
			RequestTraceId = Guid.NewGuid().ToString(),
			IdentityUserId = A_1.IdentityUserId,
			IdentityUserFriendlyId = A_1.IdentityUserFriendlyId.HasValue ? A_1.IdentityUserFriendlyId.ToString() : string.Empty,
			ClientId = StringTable5.Lookup(-843614095),
			CustomerId = A_1.CustomerId,
			CustomerIp = string.Empty,
			CustomerEmail = ((A_1.Customer == null || A_1.Customer.Email == null) ? string.Empty : A_1.Customer.Email),
			CustomerPaidPlan = !A_1.PaymentPlan.IsFreeType,
			CustomerRegistrationDate = (A_1.Customer == null) ? (DateTime?)null : A_1.Customer.RegistrationDate,
			CustomerSubscription = A_1.Id,
			Request = string.Empty,
			MethodName = A_2,
			Product = StringTable5.Lookup(-843610385),
			Sdk = TraceSwitch.GetSource(),
			InputData = new List<UsageInputData>(),
			OutputData = new List<UsageOutputData>(),
			ProcessedVolume = A_3,
			RequestStartDate = DateTime.UtcNow,
			RequestEndDate = DateTime.UtcNow,
			ProcessedDuration = 0,
			StackTrace = null,
			ResponseSuccessful = true,
			ResponseErrorCode = string.Empty,
			ResponseHttpCode = 200L,
			Description = StringTable5.Lookup(-843610375),
			BillingSuccessfull = (A_1 != null),
			BillingResponse = null
		};
	}
}
