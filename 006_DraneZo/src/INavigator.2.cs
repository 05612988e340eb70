using DraneZo;

using DraneZo.LogicalStructure;

using DraneZo.Text;





using DraneZo.Facades;

using DraneZo.Operators;

using DraneZo.Tagged;

using DraneZo.Forms;

using DraneZo.Annotations;

using DraneZo.Optimization;


/// <summary>
/// A script-visible object. Each member's BindingName is the name scripts use, separate from the C#
/// name.
/// </summary>
[Scriptable]
internal interface INavigator {
    [BindingName("plugins")] IIndexedCollection3 Plugins {
        get;
    }

    [BindingName("mimeTypes")] IMimeTypeArray MimeTypes {
        get;
    }

    [BindingName("javaEnabled")] bool JavaEnabled {
        get;
    }
}
