/*
 * Turns a method count and a data volume into usage log entries for a subscription, one entry per
 * positive quantity, each filled from the subscription's user and customer details.
 */
using System;
using System.Collections.Generic;

internal sealed class UsageReportBuilder
{
	public UsageReportBuilder()
	{
	}

	public UsageHolder BuildUsageRecords(UserSubscription subscription, decimal volume, long methodCount)
	{
		UsageHolder requestResponse = new UsageHolder();
		if (methodCount > 0)
		{
			requestResponse.Usages.Add(CreateEntry(subscription, StringTable.GetString2(-231298143), methodCount));
		}
		// Volume is multiplied by 1048576 and rounded to a whole number, so 0.5 becomes 524288. If
		// both quantities are zero or negative, the holder comes back empty.
		if (volume > new decimal(0))
		{
			decimal bytesPerMegabyte = new decimal(1048576);
			requestResponse.Usages.Add(CreateEntry(subscription, StringTable.GetString2(-231298170), (long)Math.Round(volume * bytesPerMegabyte, 0)));
		}
		return requestResponse;
	}

	private RequestLogEntry CreateEntry(UserSubscription subscription, string methodName, long processedVolume)
	{
		// Checked only when an entry is made, so a null subscription with no positive quantity
		// returns an empty holder without throwing.
		if (subscription == null)
		{
			throw new Exception(StringTable.GetString2(-231298450));
		}
		// Each entry gets a new GUID trace id, equal start and end times with zero duration, and
		// empty strings where the friendly id, customer or email is missing. BillingSuccessfull is
		// true, since a null subscription has already thrown.
		return new RequestLogEntry
		{
			RequestTraceId = Guid.NewGuid().ToString(),
			IdentityUserId = subscription.IdentityUserId,
			IdentityUserFriendlyId = ((!subscription.IdentityUserFriendlyId.HasValue) ? string.Empty : subscription.IdentityUserFriendlyId.ToString()),
			ClientId = StringTable.GetString2(-231295187),
			CustomerId = subscription.CustomerId,
			CustomerIp = string.Empty,
			CustomerEmail = ((subscription.Customer != null && subscription.Customer.Email != null) ? subscription.Customer.Email : string.Empty),
			CustomerPaidPlan = !subscription.PaymentPlan.IsFreeType,
			CustomerRegistrationDate = ((subscription.Customer != null) ? new DateTime?(subscription.Customer.RegistrationDate) : null),
			CustomerSubscription = subscription.Id,
			Request = string.Empty,
			MethodName = methodName,
			Product = StringTable.GetString2(-231298447),
			Sdk = StartupState.GetLabel(),
			InputData = new List<InputParam>(),
			OutputData = new List<DefaultShapeRecord>(),
			ProcessedVolume = processedVolume,
			RequestStartDate = DateTime.UtcNow,
			RequestEndDate = DateTime.UtcNow,
			ProcessedDuration = 0,
			StackTrace = null,
			ResponseSuccessful = true,
			ResponseErrorCode = string.Empty,
			ResponseHttpCode = 200L,
			Description = StringTable.GetString2(-231298465),
			BillingSuccessfull = (subscription != null),
			BillingResponse = null
		};
	}
}
