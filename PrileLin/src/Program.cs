/*
 * Starts the application and decides which licensed features it offers. Main resets the texts,
 * reads the settings and the chosen language file, starts the workers, and calls GetDongleInfo
 * before the main window is built. GetDongleInfo runs a helper program from the Plugins32 folder,
 * waits for the result file it writes, and decrypts four or five comma-separated values into the
 * Permissions flags. The Get methods then read the first four flags for the rest of the program.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SharpGL;
using PrileLin.Forms;
using PrileLin.Settings;
using PrileLin.Views;
using Thread = System.Threading.Thread;

namespace PrileLin
{
    public static class Program
    {
        #region Members
        /// <summary>
        /// Five flags that start as false and stay so unless GetDongleInfo reads a valid result.
        /// Indexes 0 to 3 back the Get methods below; index 4 is set but has no getter here.
        /// </summary>
        public static System.Collections.Generic.List<bool> Permissions = new List<bool>{ false, false, false, false, false };

        public static FileController FileController = new FileController();
        public static Settings.Language Language = new Settings.Language();
        #endregion Members

        #region GUI
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(String[] args)
        {
            // A failure here is swallowed, so startup continues and every text key is shown as
            // itself.
            try { Language.Setup(); }
            catch {{ }}

            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // This sets the default culture for the application's threads. Numbers are then
                // formatted and parsed with '.' as the decimal point, whatever the machine's
                // regional settings.
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");

                ApplicationSettings.Setup(args, Assembly.GetExecutingAssembly().Location);

                if (ApplicationSettings.Window.SupportPath != null)
                {
                    try
                    {
                        // CreateDirectory does nothing when the folder already exists. Any error
                        // is ignored, and the missing file is then handled by the File.Exists
                        // check below.
                        Directory.CreateDirectory(ApplicationSettings.Window.SupportPath + "//PrileLin//Languages");
                    }
                    catch
                    {

                    }
                }

                // Without a support path no language file can be found, so the choice is forced to
                // "Default". A file that is named but missing keeps its name, while the texts stay
                // unloaded.
                if (ApplicationSettings.Window.SupportPath == null)
                {
                    ApplicationSettings.Window.LanguageFile = "Default";
                }
                else if (ApplicationSettings.Window.LanguageFile != "Default" && File.Exists(ApplicationSettings.Window.SupportPath + "//PrileLin//Languages//" + ApplicationSettings.Window.LanguageFile + ".ini"))
                {
                    // ReadLanguageFile returns false only when the file cannot be read. The
                    // setting then falls back to "Default" and the texts from Setup are kept.
                    if (!Language.ReadLanguageFile(ApplicationSettings.Window.SupportPath + "//PrileLin//Languages//" + ApplicationSettings.Window.LanguageFile + ".ini"))
                        ApplicationSettings.Window.LanguageFile = "Default";
                }

                WorkerPool.SetupWorkers();

                // This must run before the main window is created, so the window sees the
                // permission flags already set.
                GetDongleInfo();

                MainForm = new MainWindow();
                // The handler covers only exceptions on the UI thread during Run. An exception
                // thrown by the MainWindow constructor goes to the catch below instead.
                Application.ThreadException += Application_ThreadException;
                Application.Run(MainForm);
                
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                MessageBox.Show(e.StackTrace);
            }
        }

        public static MainWindow MainForm;

        private static void GetDongleInfo()
        {
            try
            {
                // Any result file left from an earlier run is deleted first. Only a file written
                // by this run's helper is then read.
                string file = Path.GetTempPath() + "\\nrglcresult.bin";
                if (File.Exists(file))
                    File.Delete(file);

                string nrglc = Path.GetDirectoryName(Application.ExecutablePath) + "\\Plugins32\\nrglc.exe";
                if (!File.Exists(nrglc))
                {
                    BELMETOMessageBox.Show(Language["MB_0001"] + "\r\n\r\n" + Language["MB_0002"] + " nrglc_not_found", Language["MB_0003"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (!File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\wdrvr.dll"))
                {
                    BELMETOMessageBox.Show(Language["MB_0001"] + "\r\n\r\n" + Language["MB_0002"] + " nrglc_missing_dll", Language["MB_0003"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Process process = Process.Start(new ProcessStartInfo { FileName = nrglc, WindowStyle = ProcessWindowStyle.Hidden });

                // The wait lasts at most five seconds and pumps messages so the UI stays
                // responsive. A helper that exits sooner ends the loop at once.
                DateTime timeout = DateTime.Now.AddSeconds(5);
                while (!process.HasExited && DateTime.Now < timeout)
                {
                    if (process.HasExited)
                        break;

                    Application.DoEvents();
                }
                if (!process.HasExited)
                {
                    try
                    {
                        // If Kill throws, the catch swallows it and execution falls through to
                        // Dispose and the result-file check.
                        process.Kill();
                        process.Dispose();
                        BELMETOMessageBox.Show(Language["MB_0001"] + "\r\n\r\n" + Language["MB_0002"] + " nrglc_timeout", Language["MB_0003"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    catch { }
                }
                process.Dispose();

                if (!File.Exists(file))
                {
                    BELMETOMessageBox.Show(Language["MB_0001"] + "\r\n\r\n" + Language["MB_0002"] + " nrglc_result_not_found", Language["MB_0003"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // There is a further 100 ms pause, still pumping messages, before the result file
                // is read.
                DateTime sleepTimer = DateTime.Now.AddMilliseconds(100);
                while (DateTime.Now < sleepTimer)
                {
                    Application.DoEvents();
                }

                string[] values = File.ReadAllText(file).Split(',');

                // With fewer than four values, every flag keeps its current value.
                if (values.Count() < 4)
                {
                    return;
                }

                string val1 = Decrypt(values[0], "DONGLE_KEY_1_PLACEHOLDER");
                string val2 = Decrypt(values[1], "DONGLE_KEY_2_PLACEHOLDER");
                string val3 = Decrypt(values[2], "DONGLE_KEY_3_PLACEHOLDER");
                string val4 = Decrypt(values[3], "DONGLE_KEY_4_PLACEHOLDER");

                // A flag is granted only when its decrypted text is exactly "1". Any bad base64 or
                // padding throws in Decrypt and is silently caught below, leaving the later flags
                // unchanged.
                Permissions[0] = val1 == "1";
                Permissions[1] = val2 == "1";
                Permissions[2] = val3 == "1";
                Permissions[3] = val4 == "1";
                // The fifth flag is reset first, so an old result with only four values cannot
                // leave it set.
                Permissions[4] = false;
                
                if (values.Count() > 4)
                {
                    string val5 = Decrypt(values[4], "DONGLE_KEY_5_PLACEHOLDER");
                    Permissions[4] = val5 == "1";
                }
            }
            catch (Exception)
            {
            }
        }

        private static void SetupDebugDongle()
        {
            Permissions[0] = true;
            Permissions[1] = true;
            Permissions[2] = true;
            Permissions[3] = true;
            Permissions[4] = true;
        }

        public static bool GetPointCloud()
        {
            try
            {
                // The catch returns false instead of throwing if the list holds fewer elements.
                return Permissions[0];
            }
            catch
            {
                return false;
            }
        }

        public static bool GetDTM()
        {
            try
            {
                return Permissions[1];
            }
            catch
            {
                return false;
            }
        }

        public static bool GetCrossection()
        {
            try
            {
                return Permissions[2];
            }
            catch
            {
                return false;
            }
        }

        public static bool GetTunnel()
        {
            try
            {
                return Permissions[3];
            }
            catch
            {
                return false;
            }
        }

        private static string Decrypt(string cipherText, string key)
        {
            // Spaces are read as '+' before base64 decoding.
            cipherText = cipherText.Replace(" ", "+");
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (Aes encryptor = Aes.Create())
            {
                var pdb = new Rfc2898DeriveBytes(key, new byte[]
                {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});
                // One derivation stream supplies both values: its first 32 bytes become the AES
                // key and the next 16 the IV.
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                        cs.Close();
                    }
                    // The plaintext is decoded as UTF-16, so a value of "1" appears as two bytes.
                    cipherText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return cipherText;
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs args)
        {
            // Workers are cancelled before the messages are shown, so they stop while the dialogs
            // wait for the user; the application then exits.
            WorkerPool.CancelWorkers();
            MessageBox.Show(args.Exception.Message);
            MessageBox.Show(args.Exception.StackTrace);
            Application.Exit();
        }
        #endregion GUI
    }
}
