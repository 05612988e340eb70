/// <summary>
/// Create returns the item type that Build then takes, along with a context.
/// </summary>
internal interface IFactory {
    qrv Create(string name, wef options);
    abgg Build(muc context, qrv item);
}
