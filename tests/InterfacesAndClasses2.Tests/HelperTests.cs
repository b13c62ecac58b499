/*
 * Checks that UDP_AckFlowControl pairs a waiter with a trigger, that LogWriter writes timestamped
 * lines and removes only its own old files, and that two system helpers report the admin state and
 * write a browser emulation value. These tests use real threads, a throwaway temp folder and the
 * current user's registry.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using HouseBaseData.Log;
using InterfacesAndClasses2.Connection.UDP;
using Microsoft.Win32;
using Xunit;

namespace InterfacesAndClasses2.Tests
{
    public class HelperTests
    {
        [Fact]
        public async Task AckFlowControl_WaitIsReleasedByTrigger_OrTimesOut()
        {
            using (var flow = new UDP_AckFlowControl())
            {
                // A trigger with no waiter returns false and is not stored, so the following 50 ms
                // wait times out.
                Assert.False(flow.TriggerAckFor(IPAddress.Loopback)); // no wait yet: not remembered
                Assert.False(flow.AwaitAckFrom(IPAddress.Loopback, 50));

                var wait = Task.Run(() => flow.AwaitAckFrom(IPAddress.Loopback, 5000));
                Assert.True(flow.TriggerAckFor(IPAddress.Parse("127.0.0.1")));
                Assert.True(await wait);
            }
        }

        [Fact]
        public void LogWriter_WritesLines_AndDropsOnlyOldFilesOfItsLog()
        {
            var folder = Path.Combine(Path.GetTempPath(), "logwriter-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var oldLog = Path.Combine(folder, "test_2000-01-01_00-00-00.log");
                var otherLog = Path.Combine(folder, "other_2000-01-01_00-00-00.log");
                foreach (var file in new[] { oldLog, otherLog })
                {
                    File.WriteAllText(file, "old");
                    // A write time one minute in the past is older than the 10 s MaxLogAgeInS set
                    // below.
                    File.SetLastWriteTime(file, DateTime.Now.AddMinutes(-1));
                }

                var writer = new LogWriter(folder, "test", true) { MaxLogAgeInS = 10 };
                writer.WriteToLog("first");
                writer.WriteToLog("second");
                writer.FlushLog();

                Assert.False(File.Exists(oldLog));
                // The other file is just as old but has a different name prefix, so cleanup is
                // limited to files of this log's name.
                Assert.True(File.Exists(otherLog));
                var lines = File.ReadAllLines(Directory.GetFiles(folder, "test_*.log").Single());
                Assert.Equal(2, lines.Length);
                // Each line is a timestamp with milliseconds, one space, then the message.
                Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} second$", lines[1]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SystemHelpers_CheckAdminAndSetBrowserVersion()
        {
            // The test expects admin to be reported only when the user name is root.
            Assert.Equal(Environment.UserName == "root", SystemHelper.IsRunAsAdministrator());

            const string key = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";
            WebBrowserHelper.FixBrowserVersion("InterfacesAndClasses2TestApp", 11000);
            using (var emulation = Registry.CurrentUser.OpenSubKey(key, true))
            {
                Assert.Equal(11000, emulation.GetValue("InterfacesAndClasses2TestApp.exe"));
                // The value is removed afterwards so the registry is left as it was before the
                // test.
                emulation.DeleteValue("InterfacesAndClasses2TestApp.exe");
            }
        }
    }
}
