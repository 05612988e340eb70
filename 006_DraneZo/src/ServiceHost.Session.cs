/*
 * Sets up the service host by keeping the config store, creating a Store bound to this host and
 * holding two Binding instances, the second built on the store, so the store must be set before
 * that binding is made.
 */
#nullable enable
#pragma warning disable

using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Aspose.Drawing;

internal sealed partial class ServiceHost : ServiceBase {
    /// <summary>
    /// SetStore must run before the second Binding, which casts GetStore(); reversing them would
    /// read the store before it is assigned.
    /// </summary>
    internal ServiceHost(HostContext context, ConfigSource source, ConfigStore configStore, Diagnostics2 diagnostics) : base(context, source, fmwl) {
        hnke = configStore;
        SetStore(new Store(context, source, this, diagnostics));
        hnhr = new Binding((Handle)0, (BindingFlags)16);
        hnhq = new Binding((Handle)GetStore(), (BindingFlags)42);
    }
    /// <summary>
    /// Runs before any instance constructor, so fmwl already holds its KeyBuilder when the instance
    /// constructor passes it to the base.
    /// </summary>
    static ServiceHost() {
        fmwl = new KeyBuilder(Lookup.gwhe(1039073961));
    }
    private Store GetStore() => fmwm;
    private void SetStore(Store store) => fmwm = store;
    /// <summary>
    /// Reaches the store through the request's bqgo result rather than through this instance.
    /// </summary>
    private static BinderBase GetBinder(Request request) => request.bqgo().GetStore();
    private static Session CreateSession(HostContext context, ConfigSource source, object state) => new Session(context);
}
