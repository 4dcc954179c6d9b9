using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FenneLia;
using FenneLia.Utils;
using Xunit;

namespace CyvoToUpg.Tests
{
    /// <summary>
    /// The main window's jobs, driven as a user would: show FrmMain, click its buttons and pump
    /// events until its labels change. The serial line and the device are the stand-in in stubs/.
    /// </summary>
    public class UpgradeTests : IDisposable
    {
        private readonly FrmMain form = new FrmMain();
        // Kept between runs: Mono's file dialog reopens the last folder it was shown.
        private readonly string dir = Path.Combine(Path.GetTempPath(), "CyvoToUpg.Tests");

        public UpgradeTests()
        {
            Directory.CreateDirectory(dir);
            form.Show();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DEVICE_KEY", null);
            // A test may already have closed the form itself, and closing a shown modeless form
            // disposes it.
            if (!form.IsDisposed)
            {
                form.Close();
            }
        }

        private T Get<T>(string name) where T : Control
        {
            // If no control has that name, the [0] index throws, and the test fails.
            return (T)form.Controls.Find(name, true)[0];
        }

        private string Text(string name)
        {
            return Get<Control>(name).Text;
        }

        private void Click(string name)
        {
            Get<Button>(name).PerformClick();
        }

        /// <summary>
        /// Calls DoEvents until done returns true. If 20 seconds pass first by default, it fails
        /// the test with "timed out".
        /// </summary>
        private void PumpUntil(Func<bool> done, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private string MakeImage(string name, int size)
        {
            byte[] data = new byte[size];
            // The seed is the size, so files of equal size hold the same bytes on every run.
            new Random(size).NextBytes(data);
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        private static string VersionOf(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            // Gives the byte count and the low 16 bits of the byte sum in four hex digits. For
            // example, three 0xFF bytes sum to 765, which gives 02FD.
            return "Program " + data.Length + " bytes, sum " + (data.Sum(b => b) & 0xFFFF).ToString("X4");
        }

        private void OpenPort()
        {
            Click("btnOpen");
            // This label is filled from the device's system info reply, so a non-empty value means
            // the open exchange has finished.
            PumpUntil(() => Text("lblEEPROMVer") != "");
        }

        // Clicks Browse and answers the file dialog with path.
        private void Browse(string path)
        {
            // Clicking Browse shows a modal dialog and does not return until the dialog closes. A
            // WinForms timer still ticks inside that modal loop, so it fills in the path and
            // accepts the dialog. The timer stops first so that a later tick cannot act a second
            // time.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    timer.Stop();
                    dialog.ActiveControl.Text = path;
                    dialog.AcceptButton.PerformClick();
                }
            };
            timer.Start();
            Click("btnOpenFile");
            timer.Dispose();
        }

        private void AssertUpgraded(string image)
        {
            PumpUntil(() => Text("lblChangeLang") == "Upgrade Successed!");
            Assert.Equal(VersionOf(image), Text("lblProgVer"));
            Assert.Equal("", Text("txtFile"));
            Assert.True(Get<Button>("btnSendFile").Enabled);
        }

        [Fact]
        public void OpenLocksThePortControlsAndShowsTheDeviceVersion()
        {
            OpenPort();

            Assert.Equal("Program V1.0.0", Text("lblProgVer"));
            Assert.Equal("LANG: 01 (def)", Text("lblEEPROMVer"));
            Assert.False(Get<ComboBox>("cobPort").Enabled);
            Assert.False(Get<Button>("btnOpen").Enabled);
            Assert.True(Get<Button>("btnOpenFile").Enabled);
        }

        [Fact]
        public void BrowseEnablesUpgradeForABinFileOnly()
        {
            OpenPort();

            // A .hex file keeps the upgrade button disabled.
            Browse(MakeImage("fw.hex", 100));
            Assert.False(Get<Button>("btnSendFile").Enabled);
            Browse(MakeImage("fw.bin", 100));
            Assert.True(Get<Button>("btnSendFile").Enabled);
        }

        [Fact]
        public void SmallImageIsUploadedDirectly()
        {
            OpenPort();
            // At 150000 bytes the image goes out directly, and the progress bar appears.
            string image = MakeImage("small.bin", 150000);
            Browse(image);

            Click("btnSendFile");
            PumpUntil(() => Get<ProgressBar>("progBarSendFile").Visible);

            AssertUpgraded(image);
        }

        [Fact]
        public void LargeImageIsUploadedAfterTheStorageFormat()
        {
            OpenPort();
            string image = MakeImage("large.bin", 204800);
            Browse(image);

            Click("btnSendFile");
            Assert.True(Get<Label>("lblFormatStatus").Visible);
            Assert.Equal("Formating...", Text("lblFormatStatus"));

            AssertUpgraded(image);
        }

        [Fact]
        public void DeviceAskedUpgradeIsAnsweredAndUploadedWithoutAClick()
        {
            // Set before the port opens so that the device holds its key and asks for an upload
            // every 2 s. No click is needed once a file is chosen.
            Environment.SetEnvironmentVariable("DEVICE_KEY", "1");
            OpenPort();
            string image = MakeImage("asked.bin", 3000);
            Browse(image);

            AssertUpgraded(image);
        }

        [Fact]
        public void UpgradeWithoutAFileSendsNothing()
        {
            OpenPort();
            string image = MakeImage("gone.bin", 100);
            Browse(image);
            // Deleting the file after Browse leaves txtFile naming a file that is gone. An
            // unchanged version shows that nothing was uploaded.
            File.Delete(image);

            Click("btnSendFile");
            Assert.Equal(Constants.FILE_EXISTS_MSG_ZH, Text("lblAlert"));
            Assert.Equal("Program V1.0.0", Text("lblProgVer"));

            Get<TextBox>("txtFile").Text = "";
            Click("btnSendFile");
            Assert.Equal(Constants.SELECT_FILE_MSG_ZH, Text("lblAlert"));
            Assert.Equal("Program V1.0.0", Text("lblProgVer"));
        }

        [Fact]
        public void DeviceRequestForALargeImageIsRefused()
        {
            Environment.SetEnvironmentVariable("DEVICE_KEY", "1");
            OpenPort();
            Browse(MakeImage("large.bin", 204800));

            // The device's own request for a 204800-byte image is refused with the English error,
            // and the version stays the same.
            PumpUntil(() => Text("lblAlert") == Constants.FILE_ERROR_MSG_EN);
            Assert.Equal("Program V1.0.0", Text("lblProgVer"));
        }

        [Fact]
        public void ClosingTheWindowClosesThePort()
        {
            OpenPort();
            // The private field comm is read by reflection, and IsOpen is then looked up on its
            // runtime type.
            object port = typeof(FrmMain).GetField("comm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

            form.Close();

            Assert.False((bool)port.GetType().GetProperty("IsOpen").GetValue(port));
        }

        [Fact]
        public void SystemInfoSplitMidLineAcrossTwoReadsIsStillRead()
        {
            // Calls the private receive callback directly, with a system info reply split in the
            // middle of the program line.
            MethodInfo setText = typeof(FrmMain).GetMethod("SetTextCallbak", BindingFlags.NonPublic | BindingFlags.Instance);

            setText.Invoke(form, new object[] { "System Info:\r\nModel: Panel\r\nProgram V2" });
            // The program line has no CRLF yet, so the version label stays empty.
            Assert.Equal("", Text("lblProgVer"));
            setText.Invoke(form, new object[] { ".0.1\r\n----\r\nLANG: 02 (def)\r\n" });

            Assert.Equal("Program V2.0.1", Text("lblProgVer"));
            Assert.Equal("LANG: 02 (def)", Text("lblEEPROMVer"));
        }
    }
}
