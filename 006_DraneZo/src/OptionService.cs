/// <summary>
/// Service whose name comes from a string-table entry and which registers itself at index 0 in
/// standard mode when constructed; the nested Option type provides four shared named style values.
/// </summary>
internal sealed class OptionService : ServiceBase, IDisposableHost, IConfigurable, INamedItem, IEventSource2 {
    public OptionService(params OptionService.Option[] options) : base(StringTable.Get(-292691895), new ServiceParameter[0]) {
        // Registration runs only after the base constructor has received the name and an empty
        // parameter array.
        Register(0, ServiceMode.Standard);
    }
    public sealed class Option : StyleValueBase {
        /// <summary>
        /// Each shared option is built once, when Option is first used, from its own string-table
        /// entry.
        /// </summary>
        public static OptionService.Option ValueA = new OptionService.Option(StringTable.Get(-292691964));
        public static OptionService.Option ValueB = new OptionService.Option(StringTable.Get(-292691951));
        public static OptionService.Option ValueC = new OptionService.Option(StringTable.Get(-292684833));
        public static OptionService.Option ValueD = new OptionService.Option(StringTable.Get(-292691908));
    }
}
