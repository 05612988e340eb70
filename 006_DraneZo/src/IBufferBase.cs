using System.Xml;

using DraneZo;

/// <summary>
/// Begin and Reset manage state. Reading is driven through an XmlTextReader.
/// </summary>
internal interface IBufferBase {
    void Begin();

    void Reset();

    void ReadStart(XmlTextReader xml);

    void ReadEnd(XmlTextReader xml);

    void SetQuery(string paramquery);
}
