using System.Linq;
using System.Windows.Forms;
using FenneLia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyvoToUpg.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensInEnglishWithThePortsWmiReports()
        {
            using (FrmMain form = new FrmMain())
            {
                form.Show();
                // The message loop is pumped once so the form finishes loading before its controls
                // are read.
                Application.DoEvents();

                Assert.Equal("ixvaTo Upgrade Tool V2.3", form.Text);
                Assert.Equal("Ports:", form.Controls.Find("lblPorts", true)[0].Text);
                Assert.Equal("Open", form.Controls.Find("btnOpen", true)[0].Text);
                Assert.Equal("Browse", form.Controls.Find("btnOpenFile", true)[0].Text);
                Assert.Equal("Upgrade now", form.Controls.Find("btnSendFile", true)[0].Text);
                ComboBox ports = (ComboBox)form.Controls.Find("cobPort", true)[0];
                Assert.Equal(new object[] { "COM3:Communications Port " }, ports.Items.Cast<object>().ToArray());
                form.Close();
            }
        }
    }
}
