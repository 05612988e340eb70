/*
 * A TreeVisitor that gathers text into a TextAccumulator and exposes it through the base class's
 * name-and-id dispatch. The constructor resets the base, then creates the accumulator and the
 * TextNodeBuilder that writes into it. Id 4948934 reads or replaces State. Two other ids return
 * TargetMethodBinding objects that Invoke later routes to Finish or BuildResult.
 */
#nullable disable

internal sealed class DynamicProxy : TreeVisitor
{
    public TextAccumulator State;

    public DynamicProxy()
        : base(default(Handle3))
    {
        InitializeState(this);
    }

    /// <summary>
    /// Reset runs first so the base state is cleared before the new accumulator, and the builder
    /// sharing it, are attached.
    /// </summary>
    protected static void InitializeState(DynamicProxy proxy)
    {
        TreeVisitor.Reset(proxy);
        proxy.State = new TextAccumulator();
        proxy.dnos = new TextNodeBuilder(proxy.State);
    }

    /// <summary>
    /// Copies the accumulated text, taken from the bazr member's ToString, into a new ChunkBuffer
    /// and returns that buffer's ByteBuffer form.
    /// </summary>
    public ByteBuffer BuildResult()
    {
        ChunkBuffer buffer = new ChunkBuffer();
        buffer.__nf4e16f0ff4fbfd2fb76da52e(State.bazr.ToString(), null);
        return 
            buffer.ToBuffer();
    }

    public void Finish()
    {
    }

    public override object __nded4f19be9a3bc56d01cb514(string name, int id, object value, bool flag)
    {
        if (id == 4948934)
        {
            State = (TextAccumulator) value;
            return value;
        }
        return base.__nded4f19be9a3bc56d01cb514(name, id, value, flag);
    }

    public override object GetFlags(string name, int id, bool first, bool second, bool third)
    {
        if (id == 4948934)
        {
            return 
            State;
        }
        if (id == 1214453688)
        {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1580917258), 1214453688);
        }
        if (id == 1238895540)
        {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440307), 1238895540);
        }
        return base.GetFlags(name, id, first, second, third);
    }

    public override object Invoke(string name, int id, object[] arguments)
    {
        if (id == 1214453688)
        {
            Finish();
            return null;
        }
        if (id == 1238895540)
        {
            return BuildResult();
        }
        return base.Invoke(name, id, arguments);
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1580931080));
        base.SetHandler(names);
    }
}
