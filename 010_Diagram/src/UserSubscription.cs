/*
 * Mutable record of a subscription: a numeric id, an optional identity user id and Guid, a paid
 * flag, an optional customer id, a ProductInfo payment plan and a dev value. Each property reads
 * or writes its field directly, without checks.
 */
using System;


internal sealed class UserSubscription
{
	private long id;

	/// <summary>
	/// The nullable fields start as null, so an unset value is distinct from zero.
	/// </summary>
	private long? identityUserId;

	private Guid? identityUserFriendlyId;

	private bool isPaid;

	private long? customerId;

	private ProductInfo paymentPlan;

	private dev customer;

	public long Id
	{
		get
		{
			return this.id;
		}

		set
		{
			this.id = value;
		}
	}

	public long? IdentityUserId
	{
		get
		{
			return this.identityUserId;
		}

		set
		{
			this.identityUserId = value;
		}
	}

	public Guid? IdentityUserFriendlyId
	{
		get
		{
			return this.identityUserFriendlyId;
		}

		set
		{
			this.identityUserFriendlyId = value;
		}
	}

	public bool IsPaid
	{
		get
		{
			return this.isPaid;
		}

		set
		{
			this.isPaid = value;
		}
	}

	public long? CustomerId
	{
		get
		{
			return this.customerId;
		}

		set
		{
			this.customerId = value;
		}
	}

	public ProductInfo PaymentPlan
	{
		get
		{
			return this.paymentPlan;
		}

		set
		{
			this.paymentPlan = value;
		}
	}

	public dev Customer
	{
		get
		{
			return this.customer;
		}

		set
		{
			this.customer = value;
		}
	}
}
