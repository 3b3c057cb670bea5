// The start: does MindManager's part for the add-ins and no more. It writes the registry entries
// that each part's installer wrote, creates the MindManager stand-in, opens the map named on the
// command line, connects the add-ins (the ribbon tab first), and shows a window with a button for
// each command that landed on the ribbon tab or in a menu. On close it disconnects the add-ins
// and prints the active map's XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Win32;
using MM = Mindjet.MindManager.Interop;

namespace zalmeRa.Example
{
    public static class Host
    {
        /// <summary>Each part's folder and its key under Software\cyteZa!Coaching, the ribbon tab first.</summary>
        public static readonly string[][] Parts =
        {
            new[] { "006_cyteZa", "cyteZa!Visual Export Ribbon Tab" },
            new[] { "001_zalmeRa", "cyteZa!2Way XLS add-in" },
            new[] { "002_zalmeRa", "cyteZa!Visual Web Export" },
            new[] { "003_zalmeRa", "cyteZa!XLS Import" },
            new[] { "004_zalmeRa", "cyteZa!Matrix Export" }
        };

        [STAThread]
        public static void Main(string[] args)
        {
            Install();
            MM.Application application = new MM.Application();
            if (args.Length > 0)
            {
                application.AllDocuments.Open(Path.GetFullPath(args[0]), "", true);
            }
            List<IDTExtensibility2> addIns = Connect(application, new IDTExtensibility2[] {
                new zalmeRa.VisualExportRibbonTab.Connect(), new zalmeRa.TwoWayXLS.Connect(),
                new zalmeRa.VisualWebExport.Connect(), new zalmeRa.XLSImport.Connect(), new zalmeRa.MatrixExport.Connect() });

            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            foreach (MM.Command command in PlacedCommands(application))
            {
                Button button = new Button { Text = command.Caption, AutoSize = true };
                MM.Command clicked = command;
                button.Click += (sender, e) => clicked.Invoke();
                panel.Controls.Add(button);
            }
            Form window = new Form { Text = "MindManager stand-in", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            window.Controls.Add(panel);
            System.Windows.Forms.Application.Run(window);

            Array custom = new object[0];
            addIns.ForEach(addIn => addIn.OnBeginShutdown(ref custom));
            addIns.ForEach(addIn => addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom));
            if (application.ActiveDocument != null)
            {
                Console.WriteLine(application.ActiveDocument.Xml);
            }
        }

        /// <summary>The folder that holds the numbered parts.</summary>
        public static string Root()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "001_zalmeRa")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            return root;
        }

        /// <summary>Writes what each installer wrote: InstallDir under HKLM, and the key under HKCU.</summary>
        public static void Install()
        {
            string root = Root();
            foreach (string[] part in Parts)
            {
                string key = @"Software\cyteZa!Coaching\" + part[1];
                using (RegistryKey machine = Registry.LocalMachine.CreateSubKey(key))
                {
                    machine.SetValue("InstallDir", Path.Combine(root, part[0], "install") + Path.DirectorySeparatorChar);
                }
                Registry.CurrentUser.CreateSubKey(key).Close();
            }
        }

        /// <summary>Connects the add-ins in order, then tells them that startup is complete.</summary>
        public static List<IDTExtensibility2> Connect(MM.Application application, IEnumerable<IDTExtensibility2> addIns)
        {
            List<IDTExtensibility2> connected = new List<IDTExtensibility2>(addIns);
            Array custom = new object[0];
            connected.ForEach(addIn => addIn.OnConnection(application, ext_ConnectMode.ext_cm_Startup, addIn, ref custom));
            connected.ForEach(addIn => addIn.OnAddInsUpdate(ref custom));
            connected.ForEach(addIn => addIn.OnStartupComplete(ref custom));
            return connected;
        }

        /// <summary>The commands on the ribbon's tabs, then those put in a menu.</summary>
        public static List<MM.Command> PlacedCommands(MM.Application application)
        {
            List<MM.Command> commands = new List<MM.Command>();
            foreach (MM.ribbonTab tab in application.Ribbon.Tabs)
            {
                foreach (MM.RibbonGroup group in tab.Groups)
                {
                    foreach (MM.Control control in group.GroupControls)
                    {
                        commands.Add(control.Command);
                    }
                }
            }
            foreach (MM.Command command in application.Commands)
            {
                if (command.DynamicMenu != MM.MmDynamicMenu.mmDynamicMenuNone)
                {
                    commands.Add(command);
                }
            }
            return commands;
        }
    }
}
