using Dorronix.Src.License;
using Dorronix.Src.Protocol;
using Newtonsoft.Json.Linq;

namespace Dorronix.Src
{
    /// <summary>
    /// Runs one task of a family of commands (convert or operate).
    /// </summary>
    interface IWork
    {
        void Process(int nTaskId, KCommandType cmd, JObject json);
    }

    /// <summary>
    /// One converter; it reports progress and exactly one result for the task.
    /// </summary>
    interface IConvertWork
    {
        void Process(int nTaskId, JObject json);
    }

    /// <summary>
    /// One document operation; it reports progress and exactly one result for the task.
    /// </summary>
    interface IOperateWork
    {
        void Process(int nTaskId, JObject json);
    }
}

namespace Dorronix.Src.Defines
{
    /// <summary>
    /// What the workers need from the running application.
    /// </summary>
    interface IApp
    {
        KLicenseHost GetLicenseHost();
    }
}
