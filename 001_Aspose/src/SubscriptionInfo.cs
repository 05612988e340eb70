/*
 * Holds a subscription's data: its id, the identity user's numeric and friendly ids, a paid flag,
 * a customer id, and linked payment-plan and customer objects. Each is exposed through a get/set
 * property that does no checks.
 */
using System;

internal sealed class SubscriptionInfo
{
    private long id;
    /// <summary>
    /// Nullable, so an unset identity user is distinct from an id of 0; the same holds for the
    /// friendly id and the customer id.
    /// </summary>
    private long? identityUserId;
    private Guid? identityUserFriendlyId;
    private bool isPaid;
    private long? customerId;
    /// <summary>
    /// Both references stay null until assigned, and the code keeps no link between Customer and
    /// CustomerId.
    /// </summary>
    private ProductInfo paymentPlan;
    private CustomerInfo customer;

    public SubscriptionInfo()
    {
    }

    public long Id
    {
        get
        {
            return id;
        }
        
        set
        {
            id = value;
        }
    }

    public long? IdentityUserId
    {
        get
        {
            return identityUserId;
        }
        
        set
        {
            identityUserId = value;
        }
    }

    public Guid? IdentityUserFriendlyId
    {
        get
        {
            return identityUserFriendlyId;
        }
        
        set
        {
            identityUserFriendlyId = value;
        }
    }

    public bool IsPaid
    {
        get
        {
            return isPaid;
        }
        
        set
        {
            isPaid = value;
        }
    }

    public long? CustomerId
    {
        get
        {
            return customerId;
        }
        
        set
        {
            customerId = value;
        }
    }

    public ProductInfo PaymentPlan
    {
        get
        {
            return paymentPlan;
        }
        
        set
        {
            paymentPlan = value;
        }
    }

    public CustomerInfo Customer
    {
        get
        {
            return customer;
        }
        
        set
        {
            customer = value;
        }
    }
}
