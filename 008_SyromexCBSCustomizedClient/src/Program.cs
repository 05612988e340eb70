/*
 * Entry point: requires at least one flag-value pair, then parses the arguments and runs.
 */
namespace Syromex.CBSCustomizedClient
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 2)
                return;
            ReportParams.ParseParams(args);
            CBSCustomClientManager.Start();
        }
    }
}
