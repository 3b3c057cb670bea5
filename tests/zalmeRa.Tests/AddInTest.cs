// What every test starts from: the installers' registry entries, and helpers that reach the
// forms' controls and answer their dialogs.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using MM = Mindjet.MindManager.Interop;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace zalmeRa.Tests
{
    public abstract class AddInTest : IDisposable
    {
        static AddInTest()
        {
            zalmeRa.Example.Host.Install();
        }

        private readonly System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;

        public void Dispose()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
        }

        protected const string ap = "http://schemas.mindjet.com/MindManager/Application/2003";

        /// <summary>The host with one map open: the topics are ap:Topic elements under the central topic "Project X".</summary>
        protected static MM.Application WithMap(string topics)
        {
            MM.Application application = new MM.Application();
            application.AllDocuments.AddExternalFromXmlString("<ap:Map xmlns:ap='" + ap + "'><ap:OneTopic><ap:Topic><ap:Text PlainText='Project X'/>"
                + "<ap:SubTopics>" + topics + "</ap:SubTopics></ap:Topic></ap:OneTopic></ap:Map>", true, true);
            return application;
        }

        protected static string InstallDir(string key)
        {
            return (string)Registry.LocalMachine.OpenSubKey(@"Software\cyteZa!Coaching\" + key).GetValue("InstallDir");
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Shows the form, as the add-in does, and clicks one of its buttons.</summary>
        protected static void Click(Form form, string button)
        {
            form.Show();
            Field<Button>(form, button).PerformClick();
        }

        protected static T OpenForm<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault();
        }

        /// <summary>Runs the action; each dialog it opens on the way is handed to answer, which closes it.</summary>
        protected static void Answer(Action action, Action<Form> answer)
        {
            Timer timer = new Timer { Interval = 50 };
            Form answered = null;
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal && form != answered);
                if (dialog != null)
                {
                    answered = dialog;
                    answer(dialog);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>The text of the message box that the action shows, closed once read; null if none.</summary>
        protected static string MessageOf(Action action)
        {
            string text = null;
            Answer(action, box =>
            {
                text = Field<string>(box, "msgbox_text");
                box.Close();
            });
            return text;
        }
    }
}
