/*
 * Registers two handlers with the session's subscription hub once, when the type is initialized.
 * It also registers INodeFactory as transient, giving a new NodeFactory11 per resolution.
 */
using System;

internal struct ServiceRegistration3 : IServiceModule

{

    static ServiceRegistration3()

    {

        DocumentSession2.GetSubscriptionHub().__n31b8359a68dab71f43b5588e(new TitleSyncHandler());

        DocumentSession2.GetSubscriptionHub().__n31b8359a68dab71f43b5588e(new aty());

    }

    public void ConfigureServices(ServiceCollection builder)

    {

        ServiceCollectionExtensions.AddTransient<INodeFactory>(builder, (IServiceProvider sp) => new NodeFactory11());

    }
}
