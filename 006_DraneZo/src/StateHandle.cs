/*
 * Wraps an Amount and caches the TagKind returned by its Token(), treating the Initial state as a
 * special empty value for equality and for text. An implicit conversion builds a new handle from
 * any Amount.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class StateHandle : Measurement
{
    private Amount m_value;
    private TagKind m_state;

    public StateHandle(Amount value) : base(value.Token())
    {
        Initialize(value);
    }

    public TagKind GetCurrentState()
    {
        // When no state is cached, this fetches the base class's own Token() result and keeps it.
        if (m_state == null)
        {
            m_state = Token();
        }
        return m_state;
    }

    private void SetCurrentState(TagKind value)
    {
        m_state = value;
    }

    public Amount GetSource()
    {
        return m_value;
    }

    public void Initialize(Amount value)
    {
        ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
        m_value = value;
        m_state = m_value.Token();
    }

    public void Reset()
    {
        // After Reset, GetSource returns null and the handle counts as initial.
        m_state = TagKind.Initial;
        m_value = null;
    }

    public bool IsInitialState()
    {
        return (GetCurrentState() == TagKind.Initial);
    }

    public static implicit operator StateHandle(Amount value)
    {
        return new StateHandle(value);
    }

    public override bool Equals(Measurement obj)
    {
        StateHandle stateHandle = obj as StateHandle;
        if (stateHandle == null)
        {
            return false;
        }

        if ((object)this == (object)stateHandle)
        {
            return true;
        }

        // Two initial handles compare equal whatever their sources; otherwise the state codes must
        // match before the sources are compared.
        if (IsInitialState() && stateHandle.IsInitialState())
        {
            return true;
        }

        if (GetCurrentState().GetCode() != stateHandle.GetCurrentState().GetCode())
        {
            return false;
        }
        return GetSource().Equals((Measurement)stateHandle.GetSource());
    }

    public override string ToString()
    {
        if (IsInitialState())
        {
            // Initial handles print their state through a decoded format string in
            // Resources2.Culture instead of printing the source.
            return string.Format(Resources2.Culture, StringDecoder2.GetString(1580725153), GetCurrentState());
        }

        return m_value.ToString();
    }
}
