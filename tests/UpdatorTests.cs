/*
 * Runs the updater end to end against local servers: a TDS server on port 14330 holding the POS
 * version, and a Python HTTP server on port 8765 serving zips written by a shell script. Each test
 * sets the stored version and may change the served zips or the working folder. It then runs the
 * program's entry point on one shared STA thread while a form timer records which button or
 * message box appears, and clicks or closes it. The fixture writes the zips and starts the HTTP
 * server once for the class, and the test constructor runs the zip script again, clears the logged
 * batches and deletes files left by earlier runs. Assertions then check the files in the program's
 * folder, the batches the database received and the version it holds.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using SqlServer;
using Xunit;

namespace OnlineExeUpdator.Tests
{
    /// <summary>The stand-ins the program talks to, at the addresses in App.config; the program's folder is the test's.</summary>
    public class StandIns : IDisposable
    {
        public static readonly string AppFolder = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Four folders above the output folder, so that Root + "stubs/..." finds the zip script
        /// and the built POS.exe.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppFolder, "../../../../"));
        public static readonly string Www = Path.Combine(AppFolder, "www");
        public readonly TdsServer Database = new TdsServer(14330, 1);
        private readonly Process http;

        public StandIns()
        {
            MakeZips();
            // Serves the Www folder; the loop below then polls the port up to 100 times, 100 ms
            // apart (about 10 seconds), and returns on the first connection that succeeds; where
            // none does, the constructor still returns and the tests fail later.
            http = Process.Start(new ProcessStartInfo("python3", "-m http.server 8765 --bind 127.0.0.1 --directory " + Www) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", 8765).Close(); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public void MakeZips()
        {
            // Waits for the script to end, so the zips are in place before any request.
            Process.Start("bash", Root + "stubs/update-server/make-zips.sh " + Www).WaitForExit();
        }

        public void Dispose()
        {
            // The TDS server needs no stopping: its accept and session threads are background
            // threads and end with the test process.
            http.Kill();
        }
    }

    public class UpdatorTests : IClassFixture<StandIns>
    {
        private readonly StandIns standIns;

        public UpdatorTests(StandIns standIns)
        {
            this.standIns = standIns;
            // The working folder is process-wide and some tests move it to the parent, so each
            // test starts from the program's folder again.
            Directory.SetCurrentDirectory(StandIns.AppFolder);
            standIns.MakeZips();
            // Server session threads add to Batches under this same lock.
            lock (standIns.Database.Batches) standIns.Database.Batches.Clear();
            // Clears what earlier runs left, so the File.Exists checks only see this test's
            // output; File.Delete does nothing for a file that is absent.
            foreach (string file in new[] { "POS.exe", "POS.ran", "SQL_Update.sql" })
                File.Delete(Path.Combine(StandIns.AppFolder, file));
        }

        /// <summary>
        /// Starts the program as its Main does and returns what it showed: "btnUpdate", "btnProceed" or "message" (a
        /// message box, closed at once). A button shown is clicked where it is the next of clicks; else the form is closed.
        /// </summary>
        private static List<string> Run(params string[] clicks)
        {
            List<string> shown = new List<string>();
            ManualResetEventSlim ended = new ManualResetEventSlim();
            // The whole run is queued to the shared UI thread; this thread only waits on ended.
            UiThreadWork.Add(() =>
            {
                // A Windows Forms timer ticks on the UI thread inside the program's own message
                // loop, so it can inspect and click forms while Main is running.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    // Any open form other than the check and download forms is taken for a message
                    // box; it is logged and closed and the tick ends, so buttons are looked at
                    // only when no message is open.
                    Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is BASE_CheckFrm) && !(f is BASE_DLFrm));
                    if (message != null)
                    {
                        shown.Add("message");
                        message.Close();
                        return;
                    }
                    Form form = Application.OpenForms.OfType<BASE_CheckFrm>().FirstOrDefault();
                    // btnUpdate is looked at before btnProceed and the first visible one is taken;
                    // with no check form open, form is null and both give null.
                    Control button = new[] { "btnUpdate", "btnProceed" }.Select(name => form?.Controls.Find(name, true)[0]).FirstOrDefault(b => b != null && b.Visible);
                    if (button == null) return;
                    shown.Add(button.Name);
                    // Index of this button among the buttons shown, messages not counted: for
                    // Run("btnUpdate") with shown = btnUpdate, message, btnUpdate, the second
                    // btnUpdate gives 1, past the clicks, so the form is closed instead.
                    int click = shown.Count(name => name != "message") - 1;
                    if (click < clicks.Length && clicks[click] == button.Name)
                        ((Button)button).PerformClick();
                    else
                        form.Close();
                };
                timer.Start();
                // Main is invoked by reflection and returns once its message loop ends; finally
                // signals ended even when Main throws, and the work loop prints that exception.
                try { typeof(BASE_CheckFrm).Assembly.EntryPoint.Invoke(null, null); }
                finally { timer.Dispose(); ended.Set(); }
            });
            // A run still going after 60 seconds fails the test; shown is read only after ended is
            // set.
            Assert.True(ended.Wait(TimeSpan.FromSeconds(60)), "the program did not end");
            return shown;
        }

        /// <summary>
        /// Every run of the program happens on this one thread: Mono's WinForms posts the download's events to the
        /// first thread that ran a form.
        /// </summary>
        private static readonly BlockingCollection<Action> UiThreadWork = new BlockingCollection<Action>();

        static UpdatorTests()
        {
            // One STA thread, as Windows Forms needs, takes the queued runs one at a time for the
            // life of the test process; an exception from a run is printed so later runs are still
            // served.
            Thread thread = new Thread(() =>
            {
                foreach (Action work in UiThreadWork.GetConsumingEnumerable())
                {
                    try { work(); }
                    catch (Exception e) { Console.WriteLine(e); }
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        [Theory]
        [InlineData(1, "btnUpdate")]
        [InlineData(2, "btnProceed")]
        public void CheckOffersUpdateOnlyWhereTheStoredVersionIsNotThePublishedOne(int stored, string offered)
        {
            // As the cases show, stored version 1 is behind the published one and gets btnUpdate,
            // while 2 is current and gets btnProceed.
            standIns.Database.Version = stored;
            Assert.Equal(new[] { offered }, Run());
        }

        [Theory]
        [InlineData("")]
        [InlineData("..")]
        public void UpdateUnpacksRunsEachSqlPartAndRecordsTheVersion(string workingFolder)
        {
            // With the working folder at the program's folder or its parent, the files must still
            // land in the program's folder.
            Directory.SetCurrentDirectory(Path.Combine(StandIns.AppFolder, workingFolder));
            standIns.Database.Version = 1;
            Assert.Equal(new[] { "btnUpdate", "btnProceed" }, Run("btnUpdate"));
            Assert.True(File.Exists(Path.Combine(StandIns.AppFolder, "POS.exe")));
            // Splits the unpacked script at lines holding only GO; empty parts are dropped and
            // each remaining part must match, in order, one batch the database received, with
            // newlines trimmed from the batch ends, e.g. "a\nGO\nb" gives batches a and b.
            string[] parts = File.ReadAllText(Path.Combine(StandIns.AppFolder, "SQL_Update.sql")).Split(new[] { "\nGO\n" }, StringSplitOptions.None);
            Assert.Equal(parts.Where(p => p.Trim() != ""), standIns.Database.Batches.Select(b => b.Trim('\n')));
            // The update stored the published version 2 through SYS_POS_Version_Update.
            Assert.Equal(2, standIns.Database.Version);
        }

        [Fact]
        public void UpdateWithoutSqlFileStillRecordsTheVersion()
        {
            // Removes the SQL script from the served archive in place.
            using (ZipArchive zip = ZipFile.Open(Path.Combine(StandIns.Www, "pos.zip"), ZipArchiveMode.Update))
                zip.GetEntry("SQL_Update.sql").Delete();
            standIns.Database.Version = 1;
            Assert.Equal(new[] { "btnUpdate", "btnProceed" }, Run("btnUpdate"));
            Assert.Empty(standIns.Database.Batches);
            Assert.Equal(2, standIns.Database.Version);
        }

        [Fact]
        public void FailedDownloadShowsMessageAndOffersUpdateAgain()
        {
            File.Delete(Path.Combine(StandIns.Www, "pos.zip"));
            standIns.Database.Version = 1;
            // With the archive gone the download fails: a message appears, then btnUpdate is
            // offered again and, having no second click, the form is closed.
            Assert.Equal(new[] { "btnUpdate", "message", "btnUpdate" }, Run("btnUpdate"));
            // A failed download leaves the stored version as it was.
            Assert.Equal(1, standIns.Database.Version);
        }

        [Fact]
        public void VersionZipEntryOutsideTheFolderIsRefusedAndTheProgramExits()
        {
            string outside = Path.GetFullPath(Path.Combine(StandIns.AppFolder, "../outside.txt"));
            File.Delete(outside);
            // ZipArchiveMode.Create refuses a file that already exists, so the served version zip
            // is deleted first.
            File.Delete(Path.Combine(StandIns.Www, "POSVersion.txt.zip"));
            using (ZipArchive zip = ZipFile.Open(Path.Combine(StandIns.Www, "POSVersion.txt.zip"), ZipArchiveMode.Create))
                zip.CreateEntry("../outside.txt");
            Assert.Equal(new[] { "message" }, Run());
            Assert.False(File.Exists(outside));
        }

        [Theory]
        [InlineData("")]
        [InlineData("..")]
        public void ProceedStartsThePos(string workingFolder)
        {
            Directory.SetCurrentDirectory(Path.Combine(StandIns.AppFolder, workingFolder));
            // The copied program leaves POS.ran next to itself when started, which shows that
            // Proceed launched it from the program's folder.
            File.Copy(StandIns.Root + "stubs/POS/bin/Debug/net48/POS.exe", Path.Combine(StandIns.AppFolder, "POS.exe"));
            standIns.Database.Version = 2;
            Assert.Equal(new[] { "btnProceed" }, Run("btnProceed"));
            Assert.True(File.Exists(Path.Combine(StandIns.AppFolder, "POS.ran")));
        }
    }
}
