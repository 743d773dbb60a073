/*
 * Checks the local POS version against one published on the web, then either launches the POS or
 * downloads and installs an update. When the form is shown, leftover download files are deleted
 * and timer1 delays the check; CheckOnline reads the stored version from the database, downloads
 * and unpacks a version file and compares the two. The Update button starts an asynchronous
 * download watched by timer2, whose completion handler calls UpdateFiles to unpack the package,
 * optionally run a SQL script and record the new version. VId carries the web version from the
 * check to that final write, and progress goes to a BASE_DLFrm splash form through
 * SplashScreenManager commands.
 */
#region Using

using DevExpress.XtraSplashScreen;
using NETLIB.NETCLASS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

#endregion Using

namespace OnlineExeUpdator
{
    public partial class BASE_CheckFrm : Form
    {
        /// <summary>
        /// Read when the form is constructed from the defCon entry; if that entry is missing, the
        /// indexer returns null and reading ConnectionString throws before the form is built.
        /// </summary>
        private string connString = System.Configuration.ConfigurationManager.ConnectionStrings["defCon"].ConnectionString;
        public BASE_CheckFrm()
        {
            InitializeComponent();
        }

        private void BASE_CheckFrm_Shown(object sender, EventArgs e)
        {
            // Leftover files from an earlier run are removed first, so the existence check after
            // the download in CheckOnline reflects only the current attempt, and UpdateFiles does
            // not run a SQL script left behind by an older package.
            if (NETRC._FSO._FILE.REF_IS_EXISTS(NETRC._APP.REF_PATH() + "\\POSVersion.txt.zip") == true)
            { File.Delete(NETRC._APP.REF_PATH() + "\\POSVersion.txt.zip"); }

            if (NETRC._FSO._FILE.REF_IS_EXISTS(NETRC._APP.REF_PATH() + "\\pos.zip") == true)
            { File.Delete(NETRC._APP.REF_PATH() + "\\pos.zip"); }

            if (NETRC._FSO._FILE.REF_IS_EXISTS(NETRC._APP.REF_PATH() + "\\SQL_Update.sql") == true)
            { File.Delete(NETRC._APP.REF_PATH() + "\\SQL_Update.sql"); }
            // The check is deferred to timer1 so the form can paint its progress panel before the
            // blocking database and web calls run.
            timer1.Start();
        }

        /// <summary>
        /// Throws unless entryName, combined with the application folder and normalized, lands
        /// inside that folder. The trailing separator keeps a sibling folder with a longer name
        /// from passing the prefix test: with base C:\App\, an entry ..\App2\x.dll resolves to
        /// C:\App2\x.dll and is rejected, as is ..\x.dll resolving to C:\x.dll. The comparison
        /// ignores case.
        /// </summary>
        private static void EnsureEntryInsideAppFolder(string entryName)
        {
            string baseDir = Path.GetFullPath(NETRC._APP.REF_PATH()).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(NETRC._APP.REF_PATH(), entryName));
            if (!target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Archive entry '" + entryName + "' points outside the target folder.");
        }

        /// <summary>
        /// Version read from the database during the check; it is replaced by the web version when
        /// the two differ, and UpdateFiles writes it back after a successful install.
        /// </summary>
        private long VId = 0;
        int ctr = 0;
        /// <summary>
        /// With a 500 ms interval, the second tick comes about one second after start; the timer is
        /// stopped before CheckOnline so the check runs once.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            ctr++;
            if (ctr == 2)
            {
                timer1.Stop();
                CheckOnline();
            }
        }

        /// <summary>
        /// Runs synchronously on the UI thread. Any exception in the database read, download,
        /// extraction or file read lands in the catch, which shows a message and exits the
        /// application.
        /// </summary>
        private void CheckOnline()
        {
            using (SqlConnection sqlCon = new SqlConnection(connString))
            {
                try
                {
                    sqlCon.Open();
                    SqlCommand sqlCmd = new SqlCommand();
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.CommandType = CommandType.StoredProcedure;
                    sqlCmd.CommandText = "SYS_POS_Version_Get";
                    SqlDataReader dr = sqlCmd.ExecuteReader();
                    // If several rows come back, the last row's POSVersion is kept; with no rows
                    // VId keeps its previous value, 0 on first use.
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            VId = C.NVALL(dr["POSVersion"], "");
                        }
                        dr.Close();
                    }

                    using (var client = new WebClient())
                    {
                        // DownloadFile blocks until the whole zip is written; the URL comes from
                        // the VERSIONWEBPATH app setting.
                        client.DownloadFile(System.Configuration.ConfigurationManager.AppSettings["VERSIONWEBPATH"], NETRC._APP.REF_PATH() + "\\POSVersion.txt.zip");
                    };
                    if (NETRC._FSO._FILE.REF_IS_EXISTS(NETRC._APP.REF_PATH() + "\\POSVersion.txt.zip") == false)
                    {
                        MessageBox.Show("Internet is required", "ObnoVik", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Application.Exit();
                    }
                    // Each entry is checked by EnsureEntryInsideAppFolder and extracted under the
                    // application folder, overwriting existing files; an entry whose name ends in
                    // a separator has an empty file name and only gets its folder created.
                    using (ZipArchive archive = ZipFile.OpenRead(NETRC._APP.REF_PATH() + "\\POSVersion.txt.zip"))
                    {
                        foreach (ZipArchiveEntry entry in archive.Entries)
                        {
                            EnsureEntryInsideAppFolder(entry.FullName);
                            string fileName = Path.Combine(NETRC._APP.REF_PATH(), entry.FullName);
                            string strDirectoryName = Path.GetDirectoryName(entry.FullName);
                            if (strDirectoryName != "" && !Directory.Exists(Path.GetDirectoryName(fileName)))
                                Directory.CreateDirectory(Path.GetDirectoryName(fileName));

                            string strFileName = Path.GetFileName(entry.FullName);

                            if (!String.IsNullOrEmpty(strFileName)) { entry.ExtractToFile(fileName, true); }
                        }
                    }

                    // POSVersion.txt is expected among the extracted entries; the version is the
                    // text between the <version> and </version> tags.
                    string strText = NETRC._FSO._FILE.REF_TEXTFILE_READALL(NETRC._APP.REF_PATH() + "\\POSVersion.txt");
                    // A differing web version switches the form to the out-of-date state and keeps
                    // that version in VId for UpdateFiles; an equal one shows the up-to-date state
                    // with the Proceed button.
                    if (VId != C.NVALL(NETVC._STR.VAR_TEXT_BETWEEN(strText, "<version>", "</version>"), ""))
                    {
                        VId = C.NVALL(NETVC._STR.VAR_TEXT_BETWEEN(strText, "<version>", "</version>"), "");
                        ProgPanel.Visible = false;
                        lbOut.Visible = true;
                        btnUpdate.Visible = true;
                    }
                    else
                    {
                        ProgPanel.Visible = false;
                        lbUp.Visible = true;
                        btnProceed.Visible = true;
                    }
                }
                catch (Exception a)
                {
                    // A failed host name lookup is reported as a missing internet connection; any
                    // other error shows its own message. Both paths close the application.
                    if (a.ToString().Contains("could not be resolved") == true)
                    {
                        MessageBox.Show("Internet connection is required", "ObnoVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(a.Message, "ObnoVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Hides the form, starts the executable named by the POSPATH setting relative to the
        /// application folder, and blocks until it exits before ending the updater.
        /// </summary>
        private void btnProceed_Click(object sender, EventArgs e)
        {
            Hide();
            Process process = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = Path.Combine(NETRC._APP.REF_PATH(), System.Configuration.ConfigurationManager.AppSettings["POSPATH"])
                }
            };
            process.Start();
            process.WaitForExit();
            Application.Exit();
        }

        string msg = "";

        /// <summary>
        /// Shows BASE_DLFrm as a splash wait form owned by this form, hides the out-of-date
        /// controls and starts the download; failures bring those controls back.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            msg = "";
            SplashScreenManager.ShowForm(this, typeof(BASE_DLFrm), false, false);
            lbOut.Visible = false;
            btnUpdate.Visible = false;
            ProcessUpdate();
        }

        int ictr = 0;

        /// <summary>
        /// Watchdog for the download: at a 1000 ms interval, 180 ticks in a row without a progress
        /// event end the application.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            ictr++;
            if (ictr >= 180) // 3 mins
            {
                timer2.Stop();
                MessageBox.Show("System found out that you lose your internet. System will automatically close.", "ObnoVik", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Application.Exit();
            }
        }

        /// <summary>
        /// DownloadFileAsync returns at once, so the catch only sees failures while starting the
        /// request; errors during the transfer arrive as e.Error in the completion handler.
        /// </summary>
        private void ProcessUpdate()
        {
            try
            {
                ictr = 0;
                timer2.Start();
                using (var client = new WebClient())
                {
                    client.DownloadProgressChanged += (s, e) =>
                    {
                        // Every progress event resets the watchdog count, so only a stalled
                        // download trips timer2; the 0 to 100 percentage drives the first part of
                        // the splash bar.
                        ictr = 0;
                        SplashScreenManager.Default.SendCommand(BASE_DLFrm.WaitFormCommand.SetProgress, e.ProgressPercentage);
                    };
                    client.DownloadFileCompleted += (s, e) =>
                    {
                        // The watchdog stops whether the download succeeded or failed; on failure
                        // the Update button returns so the user can retry.
                        timer2.Stop();
                        if (e.Error != null)
                        {
                            SplashScreenManager.CloseForm(false);
                            MessageBox.Show(e.Error.Message, "ObnoVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            lbOut.Visible = true;
                            btnUpdate.Visible = true;
                            return;
                        }
                        SplashScreenManager.Default.SendCommand(BASE_DLFrm.WaitFormCommand.SetProgress, 100);
                        UpdateFiles();
                    };
                    client.DownloadFileAsync(new Uri(System.Configuration.ConfigurationManager.AppSettings["EXEWEBPATH"]), NETRC._APP.REF_PATH() + "\\pos.zip");
                };
            }
            catch (Exception a)
            {
                SplashScreenManager.CloseForm(false);
                MessageBox.Show(a.Message, "ObnoVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
                lbOut.Visible = true;
                btnUpdate.Visible = true;
            }
        }

        /// <summary>
        /// Runs from the download completion handler. Progress continues past 100 to 115, 130, 140
        /// and 150, the bar's Maximum set in BASE_DLFrm, so the download fills two thirds of the
        /// bar and the install steps fill the rest.
        /// </summary>
        private void UpdateFiles()
        {
            try
            {
                SplashScreenManager.Default.SendCommand(BASE_DLFrm.WaitFormCommand.SetProgress, 115);
                // Same extraction rules as for the version file: each entry is checked, then
                // written under the application folder with overwrite.
                using (ZipArchive archive = ZipFile.OpenRead(NETRC._APP.REF_PATH() + "\\pos.zip"))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        EnsureEntryInsideAppFolder(entry.FullName);
                        string fileName = Path.Combine(NETRC._APP.REF_PATH(), entry.FullName);
                        string strDirectoryName = Path.GetDirectoryName(entry.FullName);
                        if (strDirectoryName != "" && !Directory.Exists(Path.GetDirectoryName(fileName)))
                            Directory.CreateDirectory(Path.GetDirectoryName(fileName));

                        string strFileName = Path.GetFileName(entry.FullName);

                        if (!String.IsNullOrEmpty(strFileName)) { entry.ExtractToFile(fileName, true); }
                    }
                };
                SplashScreenManager.Default.SendCommand(BASE_DLFrm.WaitFormCommand.SetProgress, 130);

                // The database script runs only when C.NVALL of the IS_SERVER setting equals 1 and
                // the package supplied SQL_Update.sql.
                if (C.NVALL(System.Configuration.ConfigurationManager.AppSettings["IS_SERVER"], "") == 1 && NETRC._FSO._FILE.REF_IS_EXISTS(NETRC._APP.REF_PATH() + "\\SQL_Update.sql") == true)
                {
                    string script = File.ReadAllText(NETRC._APP.REF_PATH() + "\\SQL_Update.sql");
                    // Splits the script into batches at lines holding only GO, in any case, since
                    // SqlCommand cannot run the GO separator itself; for example "CREATE TABLE T(A
                    // int)", a GO line, then "SELECT 1" gives two batches. Blank batches are
                    // skipped and the rest run in order on one open connection; a failing batch
                    // stops the remaining ones and leaves earlier ones applied.
                    IEnumerable<string> commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    using (SqlConnection con = new SqlConnection(connString))
                    {
                        con.Open();
                        foreach (string commandString in commandStrings)
                        {
                            if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                            {
                                using (var command = new SqlCommand(commandString, con))
                                {
                                    command.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                SplashScreenManager.Default.SendCommand(BASE_DLFrm.WaitFormCommand.SetProgress, 140);
                // Records the web version kept in VId as the installed one, so the next check
                // finds the two equal; this runs only after extraction and the script have
                // succeeded.
                using (SqlConnection sqlCon = new SqlConnection(connString))
                {
                    sqlCon.Open();
                    SqlCommand sqlCmd = new SqlCommand();
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.CommandType = CommandType.StoredProcedure;
                    sqlCmd.CommandText = "SYS_POS_Version_Update";
                    sqlCmd.Parameters.Add("@POSVersion", SqlDbType.Int).Value = VId;
                    sqlCmd.ExecuteNonQuery();
                }
                SplashScreenManager.Default.SendCommand(BASE_DLFrm.WaitFormCommand.SetProgress, 150);
                SplashScreenManager.CloseForm(false);
                lbUp.Visible = true;
                btnProceed.Visible = true;
            }
            catch (Exception a)
            {
                // Any failure closes the splash form and returns to the out-of-date state so
                // Update can be pressed again; files already extracted stay in place.
                SplashScreenManager.CloseForm(false);
                MessageBox.Show(a.Message, "ObnoVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
                lbOut.Visible = true;
                btnUpdate.Visible = true;
            }
        }
    }
}
