/// <summary>
/// Makes a Binding from a name and value, then gets a Fetch from a descriptor and that Binding.
/// </summary>
internal interface IBinder
{
    Binding Bind(string name, string value);
    Fetch Fetch(Descriptor descriptor, Binding binding);
}
