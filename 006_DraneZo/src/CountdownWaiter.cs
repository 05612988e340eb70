/*
 * Serves waiters in ticket order against a shared release counter. Each TryWait takes the next
 * ticket, and it is served once Released has reached that ticket. Release raises the counter by
 * one and wakes every waiter under the monitor so each can recheck. Ticket starts at 1 and
 * Released at 0, so the first waiter blocks until one Release. The remaining members expose the
 * fields and both methods by name hash, for dynamic access.
 */
using System;
using System.Threading;

internal sealed class CountdownWaiter : MemberAccessor {
    /// <summary>
    /// Plain object used only as the monitor lock for all counter changes and waits.
    /// </summary>
    public object SyncRoot;
    public System.Threading.ManualResetEvent Signal;
    public int Ticket;
    public int Released;
    public CountdownWaiter() {
        Initialize(this);
    }
    protected static void Initialize(CountdownWaiter waiter) {
        waiter.Released = 0;
        waiter.Ticket = 1;
        waiter.Signal = new System.Threading.ManualResetEvent(false);
        waiter.SyncRoot = new DataBuffer(new int[0], new object[0], new int[0], new double[0]);
    }
    /// <summary>
    /// Claims a ticket under the lock and returns at once if it is already covered by Released.
    /// Without a timeout it waits with no limit. With a timeout in seconds it waits until a
    /// deadline and rechecks after each wake. For example, timeout 2.5 seen 1 s later leaves 1.5 s,
    /// so the wait lasts 1500 ms. When time runs out, it calls Release itself, raising the counter
    /// by one, and returns false.
    /// </summary>
    public bool TryWait(Tolerance<double> timeout) {
        int ticket = 0;
        double remaining;
        bool lockTaken = false;
        object syncRoot = SyncRoot;
        try {
            System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
            ticket = Ticket;
            Ticket++;
            if (ticket <= Released) {
                return true;
            }
            // The event is cleared here and set again by Release; the waits below use the monitor,
            // not this event.
            Signal.Reset();
        } finally {
            if (lockTaken) {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
        if (!timeout.HasValue) {
            // Waiters wait on the lock that Release pulses, so waking does not mean this ticket
            // was served. Released is checked under the lock before each wait and after each wake.
            lock (syncRoot) {
                while (ticket > Released) {
                    System.Threading.Monitor.Wait(syncRoot);
                }
            }
            return true;
        }
        double deadline = ProcessRunner.GetUnixTimeSeconds() + timeout.Value;
        lock (syncRoot) {
            while (ticket > Released) {
                remaining = deadline - ProcessRunner.GetUnixTimeSeconds();
                if (remaining <= 0d || !System.Threading.Monitor.Wait(syncRoot, (int)(remaining * 1000d))) {
                    Release();
                    return false;
                }
            }
        }
        return true;
    }
    public void Release() {
        bool lockTaken = false;
        object syncRoot = SyncRoot;
        try {
            System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
            Released++;
            Signal.Set();
            System.Threading.Monitor.PulseAll(syncRoot);
        } finally {
            if (lockTaken) {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
    }
    /// <summary>
    /// Each hash stands for one field, and the same values are used in the other accessors below;
    /// unknown hashes go to the base.
    /// </summary>
    public override double SetNumberField(string name, int hash, double value, bool strict) {
        switch (hash) {
        case 127488538:
            Ticket = (int)value;
            return value;
        case 877441228:
            SyncRoot = value;
            return value;
        case 293985672:
            Released = (int)value;
            return value;
        default:
            return base.SetNumberField(name, hash, value, strict);
        }
    }
    public override object SetField(string name, int hash, object value, bool strict) {
        switch (hash) {
        case 127488538:
            Ticket = ValueConverter2.ToInt32(value);
            return value;
        case 293985672:
            Released = ValueConverter2.ToInt32(value);
            return value;
        case 1021796563:
            Signal = (System.Threading.ManualResetEvent)value;
            return value;
        case 877441228:
            SyncRoot = value;
            return value;
        default:
            return base.SetField(name, hash, value, strict);
        }
    }
    public override object GetField(string name, int hash, bool forCall, bool strict, bool silent) {
        switch (hash) {
        case 127488538:
            return Ticket;
        case 293985672:
            return Released;
        case 877441228:
            return SyncRoot;
        case 1324505717:
            // Returns a callable bound to this object and hash; InvokeMethod maps the same hash to
            // TryWait.
            return new PropertyAccessor(this, StringTable5.Lookup(-844988986), 1324505717);
        case 1021796563:
            return Signal;
        case 1491961287:
            return new PropertyAccessor(this, StringTable5.Lookup(-843917219), 1491961287);
        default:
            return base.GetField(name, hash, forCall, strict, silent);
        }
    }
    public override double GetNumberField(string name, int hash, bool strict, bool silent) {
        switch (hash) {
        case 127488538:
            return Ticket;
        case 877441228:
            return (double)ValueConverter2.ToNumber(SyncRoot);
        case 293985672:
            return Released;
        default:
            return base.GetNumberField(name, hash, strict, silent);
        }
    }
    public override object InvokeMethod(string name, int hash, object[] args) {
        switch (hash) {
        case 1324505717:
            // The first argument, or null when none is given, is converted to the optional
            // timeout.
            return TryWait(Tolerance<object>.Convert<double>(args.Length > 0 ? args[0] : null));
        case 1491961287:
            Release();
            return null;
        default:
            return base.InvokeMethod(name, hash, args);
        }
    }
    /// <summary>
    /// Adds four names from the string table before the base class's names.
    /// </summary>
    public override void ListProperties(ElementList3<string> names) {
        names.Add(StringTable5.Lookup(-843926909));
        names.Add(StringTable5.Lookup(-843925957));
        names.Add(StringTable5.Lookup(-843920665));
        names.Add(StringTable5.Lookup(-843919843));
        base.ListProperties(names);
    }
}
