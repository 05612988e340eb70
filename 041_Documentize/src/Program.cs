/*
 * Applies a license file if one exists in the working directory, then runs the verify-esign plugin
 * host.
 */
using System.IO;
using Documentize;
using Documentize.Plugin.Shared;
using Documentize.VerifyESign;

if (File.Exists("./documentize.lic"))
{
    License.Set("./documentize.lic");
}

return await PluginHost.RunAsync<VerifyESignJobOptions>(args, "verify-esign", VerifyESignHandler.ExecuteAsync);
