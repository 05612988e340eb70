/// <summary>
/// Creates pas instances from a name and options, and jwb objects from a Matcher and a pas
/// descriptor.
/// </summary>
internal interface IFactory4 {
    pas CreateInstance(string name, pny options);
    jwb CreateFromDescriptor(Matcher matcher, pas descriptor);
}
