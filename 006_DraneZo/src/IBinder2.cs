/// <summary>
/// Extends IPageResources with attach, bind, unbind, register, unregister and connect calls on hvc
/// handlers, and accepts or rejects dqt requests.
/// </summary>
internal interface IBinder2 : IPageResources {
    void Attach(ibu target);
    void Bind(hvc handler);
    void Unbind(hvc handler);
    void Register(hvc handler);
    void Unregister(hvc handler);
    void Connect(hvc handler);
    void Accept(dqt request);
    void Reject(dqt request);
}
