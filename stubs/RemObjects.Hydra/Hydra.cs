// Stand-in for the plug-in framework "RemObjects Hydra" (not served): only the members the
// plug-in modules call. A module marks its controller with [ModuleController] and each plug-in
// class with [Plugin]; a host (stubs/HydraHost) finds them by these attributes and talks to a
// plug-in through its interfaces derived from IHYCrossPlatformInterface.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RemObjects.Hydra
{
    /// <summary>Marks the class the host creates once when it loads the module.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ModuleControllerAttribute : Attribute { }

    /// <summary>Marks a class the host can create as a plug-in.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class PluginAttribute : Attribute { }

    /// <summary>Marks a plug-in that has no user interface.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class NonVisualPluginAttribute : Attribute { }

    /// <summary>The module's controller: holds the images the host shows for its plug-ins.</summary>
    public class ModuleController : Component
    {
        public ImageList LargeImages { get; set; }
        public ImageList SmallImages { get; set; }
    }

    /// <summary>Base class of a plug-in without user interface.</summary>
    public class NonVisualPlugin : Component
    {
    }
}

namespace RemObjects.Hydra.CrossPlatform
{
    /// <summary>Base of every interface a host may call on a plug-in.</summary>
    public interface IHYCrossPlatformInterface
    {
    }
}
