/*
 * Holds an enabled flag and passes itself, with either a name or a stream, to the ScriptHost3
 * engine under one of two fixed keys over its resource stream.
 */
using System.IO;
using System.Reflection;

internal sealed class ToggleState3
{
    private bool enabled;

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// Along with the instance and the name, the immediate calling assembly from
    /// Assembly.GetCallingAssembly is passed through InvokeWithCaller.
    /// </summary>
    public void DispatchByName(string name)
    {
        object[] array = new object[]
        {
                this,
                name
        };
        object[] array2 = new object[1];
        array2[0] = Assembly.GetCallingAssembly();
        ScriptHost3.GetEngine().InvokeWithCaller(ScriptHost3.GetResourceStream(), "kf(HV`Pfe5", array, null, null, array2);
    }

    public void DispatchStream(Stream stream)
    {
        object[] array = new object[]
        {
                this,
                stream
        };
        ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "/B,ND`Pfe1", array);
    }
}
