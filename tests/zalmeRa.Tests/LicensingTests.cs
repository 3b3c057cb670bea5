// The licence check and its dialog, in 2Way XLS and XLS Import, and the refusal by Matrix
// Export's licence component. No text here is a valid licence.
using System;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Win32;
using Xunit;
using MM = Mindjet.MindManager.Interop;

namespace zalmeRa.Tests
{
    /// <summary>
    /// The registry tests read and write the License value under each add-in's key and delete it in
    /// finally, so a failing test leaves no licence behind for the next one.
    /// </summary>
    public class LicensingTests : AddInTest
    {
        /// <summary>
        /// Has type, expiration, customer and signature elements, so it is the most complete of the
        /// texts the dialog must refuse.
        /// </summary>
        private const string WronglySigned = "<license><type>Standard</type><expiration>2099-12-31</expiration><customer>Test</customer>"
            + "<signature>MEQCIEVDSeQi8FKXGR6tE+IdPbUg5avvUgVeSWS4L7IT9ZOhAiAEOnGHdMVyvYolrb6xv81cAlauEc7Pn5w/kl0OUr6viQ==</signature></license>";

        /// <summary>
        /// Only the exact 2Way key builds TwoWayXLS.frmStart; any other key builds
        /// XLSImport.frmStart, each given WithMap("") and that key's install directory.
        /// </summary>
        private static Form StartDialog(string key)
        {
            MM.Application application = WithMap("");
            return key == "cyteZa!2Way XLS add-in"
                ? (Form)new zalmeRa.TwoWayXLS.frmStart(application, InstallDir(key))
                : new zalmeRa.XLSImport.frmStart(application, InstallDir(key));
        }

        /// <summary>
        /// Opened writable because the tests set and delete values; OpenSubKey returns null if the
        /// key is missing, so the install keys must already exist.
        /// </summary>
        private static RegistryKey UserKey(string key)
        {
            return Registry.CurrentUser.OpenSubKey(@"Software\cyteZa!Coaching\" + key, true);
        }

        /// <summary>Opens the licence dialog from the start dialog and hands it to answer.</summary>
        private static void LicenceDialog(Form start, Action<TextBox, Button> answer)
        {
            Answer(() => Click(start, "buttonLicenseInfo"),
                   dialog => answer(Field<TextBox>(dialog, "textBox1"), Field<Button>(dialog, "btnCheckAndStore")));
        }

        [Theory]
        [InlineData("cyteZa!2Way XLS add-in")]
        [InlineData("cyteZa!XLS Import")]
        public void EveryRefusedTextIsStoredAndLeavesTheTrialNotice(string key)
        {
            using (RegistryKey user = UserKey(key))
            {
                try
                {
                    Form start = StartDialog(key);
                    start.Show();
                    Assert.True(Field<Label>(start, "lblicenseInfo").Visible);

                    // Plain text, licence XML with only a type, then the signed text: the trial
                    // notice must survive each kind.
                    foreach (string text in new[] { "not a licence", "<license><type>Standard</type></license>", WronglySigned })
                    {
                        LicenceDialog(start, (box, store) =>
                        {
                            box.Text = text;
                            store.PerformClick();
                        });
                        // Storing writes the box text to the user key even when the text is
                        // refused.
                        Assert.Equal(text, user.GetValue("License"));
                        Assert.True(Field<bool>(start, "isTrial"));
                        Assert.True(Field<Label>(start, "lblicenseInfo").Visible);
                    }
                }
                finally
                {
                    // Passing false stops DeleteValue from throwing when no value was ever stored.
                    user.DeleteValue("License", false);
                }
            }
        }

        [Theory]
        [InlineData("cyteZa!2Way XLS add-in")]
        [InlineData("cyteZa!XLS Import")]
        public void TheDialogShowsTheMachineTextWhenTheUserHasNoneAndAnEmptyBoxKeepsWhatWasStored(string key)
        {
            using (RegistryKey machine = Registry.LocalMachine.OpenSubKey(@"Software\cyteZa!Coaching\" + key, true))
            using (RegistryKey user = UserKey(key))
            {
                try
                {
                    string shown = null;
                    // Stored with &lt; and &gt; entities; the dialog must show it with real angle
                    // brackets, as checked below.
                    machine.SetValue("License", "&lt;license&gt;machine&lt;/license&gt;");
                    LicenceDialog(StartDialog(key), (box, store) =>
                    {
                        shown = box.Text;
                        store.PerformClick();
                    });
                    // With no user value, the box must show the machine value.
                    Assert.Equal("<license>machine</license>", shown);

                    user.SetValue("License", "<license>stored</license>");
                    LicenceDialog(StartDialog(key), (box, store) =>
                    {
                        shown = box.Text;
                        // An empty box on store must keep the earlier user value instead of
                        // clearing it.
                        box.Text = "";
                        store.PerformClick();
                    });
                    Assert.Equal("<license>stored</license>", shown);
                    Assert.Equal("<license>stored</license>", user.GetValue("License"));
                }
                finally
                {
                    machine.DeleteValue("License", false);
                    user.DeleteValue("License", false);
                }
            }
        }

        [Fact]
        public void MatrixExportAsksTheLicenceComponentWhichRefusesSoNoDialogOpens()
        {
            MM.Application application = WithMap("");
            // Only MatrixExport is connected, so PlacedCommands(application)[0] is its command.
            zalmeRa.Example.Host.Connect(application, new IDTExtensibility2[] { new zalmeRa.MatrixExport.Connect() });
            Form opened = null;

            // opened is set only if the command shows a form; the licence refusal must show none.
            Answer(() => zalmeRa.Example.Host.PlacedCommands(application)[0].Invoke(), dialog =>
            {
                opened = dialog;
                dialog.Close();
            });

            Assert.Null(opened);
        }
    }
}
