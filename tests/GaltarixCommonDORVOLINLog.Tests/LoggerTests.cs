using System;
using System.IO;
using System.Linq;
using System.Xml;
using Galtarix.Common.DORVOLINLog;
using Xunit;

namespace GaltarixCommonDORVOLINLog.Tests
{
    // The Logger is one instance per process with its trace listeners in the global Trace, so each
    // test drives it inside a fresh AppDomain, as a freshly started program would.
    public class LoggerTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "LoggerTests_" + Guid.NewGuid().ToString("N"));

        public LoggerTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static void InFreshDomain(Action<Program> steps)
        {
            AppDomain domain = AppDomain.CreateDomain("logger", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                steps((Program)domain.CreateInstanceAndUnwrap(typeof(Program).Assembly.FullName, typeof(Program).FullName));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private string WriteConfig(string level, string size, string days)
        {
            string path = Path.Combine(_dir, "logger.config");
            File.WriteAllText(path, "<logger><maxDayRollBackups value=\"" + days + "\" /><maximumFileSize value=\"" + size + "\" />"
                + "<root><level value=\"" + level + "\" /></root></logger>");
            return path;
        }

        [Fact]
        public void SetLogConfigaration_WritesDefaultConfig_WhenMissing_EvenBeforeAnyGetLoggerInstance()
        {
            string config = Path.Combine(_dir, "sub.config");
            string[] settings = null;
            InFreshDomain(p => settings = p.ConfigureFirst(config));

            Assert.Equal(new[] { "False", "True", "3", "5120000" }, settings);
            var doc = new XmlDocument();
            doc.Load(config);
            Assert.Equal("INFO", doc.SelectSingleNode("logger/root/level/@value").Value);
            Assert.Equal("3", doc.SelectSingleNode("logger/maxDayRollBackups/@value").Value);
            Assert.Equal("5120KB", doc.SelectSingleNode("logger/maximumFileSize/@value").Value);
        }

        [Fact]
        public void Levels_InfoHidesDebug_OtherLevelsWriteIt()
        {
            string log = Path.Combine(_dir, "app.log");
            InFreshDomain(p => p.Log(WriteConfig("INFO", "5MB", "0"), log, 1));
            string info = File.ReadAllText(log);
            Assert.Contains(" INFO  [Thread=", info);
            Assert.Contains("] [GaltarixCommonDORVOLINLog.Tests.Program] line 0", info);
            Assert.Contains(" WARN  ", info);
            Assert.Contains(" ERROR  ", info);
            Assert.Contains(" Exception  ", info);
            Assert.Contains("boom", info);
            Assert.DoesNotContain(" DEBUG  ", info);

            File.Delete(log);
            InFreshDomain(p => p.Log(WriteConfig("DEBUG", "5MB", "0"), log, 1));
            Assert.Contains(" DEBUG  ", File.ReadAllText(log));
        }

        [Fact]
        public void FileLog_RollsOverBySize_KeepingABackupAndDroppingOldBackups()
        {
            string log = Path.Combine(_dir, "app.log");
            string oldBackup = Path.Combine(_dir, "app_20000101000000000.log");
            string recentBackup = Path.Combine(_dir, "app_20000102000000000.log");
            string unrelated = Path.Combine(_dir, "other_20000101000000000.log");
            foreach (string f in new[] { oldBackup, recentBackup, unrelated })
                File.WriteAllText(f, "x");
            File.SetLastAccessTime(oldBackup, DateTime.Now.AddDays(-3));
            File.SetLastAccessTime(recentBackup, DateTime.Now.AddDays(-1));
            File.SetLastAccessTime(unrelated, DateTime.Now.AddDays(-3));

            // 1KB = 1000 bytes; each line is about 110 bytes, so 16 lines roll over once.
            InFreshDomain(p => p.Log(WriteConfig("INFO", "1KB", "2"), log, 4));

            string[] backups = Directory.GetFiles(_dir, "app_*.log").Except(new[] { recentBackup }).ToArray();
            Assert.Single(backups);
            Assert.False(File.Exists(oldBackup));
            Assert.True(File.Exists(unrelated));
            Assert.True(new FileInfo(backups[0]).Length < 1000);
            Assert.Contains("line 0", File.ReadAllText(backups[0]));
            string current = File.ReadAllText(log);
            Assert.True(current.Length < 1000);
            Assert.Contains("line 3", current);
            Assert.DoesNotContain("line 0", current);
        }

        [Fact]
        public void FileLog_RollsOverWithoutBackup_WhenBackupDaysIsZero()
        {
            string log = Path.Combine(_dir, "app.log");
            InFreshDomain(p => p.Log(WriteConfig("INFO", "1KB", "0"), log, 4));

            Assert.Equal(new[] { log }, Directory.GetFiles(_dir, "*.log"));
            Assert.Contains("line 3", File.ReadAllText(log));
            Assert.DoesNotContain("line 0", File.ReadAllText(log));
        }

        [Fact]
        public void FileLog_WithoutDirectoryPart_IsWrittenAndRolledOverInCurrentFolder()
        {
            string config = WriteConfig("INFO", "1KB", "2");
            InFreshDomain(p => p.LogInFolder(config, _dir, "app.log", 4));

            Assert.Single(Directory.GetFiles(_dir, "app_*.log"));
            string current = File.ReadAllText(Path.Combine(_dir, "app.log"));
            Assert.Contains("line 3", current);
            Assert.DoesNotContain("line 0", current);
        }
    }

    // Runs in the test's own AppDomain and calls the Logger the way 031/032 do at start-up.
    public class Program : MarshalByRefObject
    {
        public string[] ConfigureFirst(string configFile)
        {
            Logger.SetLogConfigaration(configFile);
            Logger logger = Logger.GetLoggerInstance(typeof(Program));
            return new[] { logger.IsDebugEnabled.ToString(), logger.sFilebackup.ToString(), logger.sBackupdays.ToString(), logger.sSize.ToString() };
        }

        public void Log(string configFile, string logFile, int rounds)
        {
            Logger.SetLogConfigaration(configFile);
            Logger logger = Logger.GetLoggerInstance(typeof(Program));
            logger.sLogFile = logFile;
            logger.sListenerName = "Test";
            for (int i = 0; i < rounds; i++)
            {
                logger.Info("line " + i);
                logger.Warn("line " + i);
                logger.Error("line " + i);
                logger.Error("line " + i, new Exception("boom"));
                logger.Debug("line " + i);
            }
        }

        public void LogInFolder(string configFile, string folder, string logFile, int rounds)
        {
            string sOld = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                Log(configFile, logFile, rounds);
            }
            finally
            {
                Environment.CurrentDirectory = sOld;
            }
        }
    }
}
