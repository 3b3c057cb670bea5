// Stand-in for the MindManager type library: MindManager is a host program that can't run here.
// The application holds its documents, the add-ins' commands and the ribbon, all in memory.
namespace Mindjet.MindManager.Interop
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Linq;

    /// <summary>The host application.</summary>
    public class Application
    {
        private readonly Documents allDocuments;
        private readonly Commands commands = new Commands();
        private readonly Ribbon ribbon = new Ribbon();

        public Application()
        {
            allDocuments = new Documents(this);
        }

        /// <summary>The document last opened or added visibly; null before any.</summary>
        public Document ActiveDocument { get; internal set; }

        public Documents AllDocuments { get { return allDocuments; } }

        public Commands Commands { get { return commands; } }

        public Ribbon Ribbon { get { return ribbon; } }
    }

    /// <summary>The open documents; each is read from the map XML.</summary>
    public class Documents : IDocuments
    {
        private readonly Application application;
        private readonly List<Document> documents = new List<Document>();

        internal Documents(Application application)
        {
            this.application = application;
        }

        /// <summary>Opens a map file; a missing file throws.</summary>
        public Document Open(string pFileName, string pPassword = "", bool Visible = true)
        {
            using (FileStream file = File.OpenRead(pFileName))
            {
                return Add(XDocument.Load(file), Visible);
            }
        }

        /// <summary>Adds a new document from the map XML.</summary>
        public Document AddExternalFromXmlString(string Xml, bool Visible, bool Activate)
        {
            return Add(XDocument.Parse(Xml), Visible && Activate);
        }

        private Document Add(XDocument xml, bool activate)
        {
            Document document = new Document(xml);
            documents.Add(document);
            if (activate)
            {
                application.ActiveDocument = document;
            }
            return document;
        }

        public IEnumerator GetEnumerator()
        {
            return documents.GetEnumerator();
        }
    }

    /// <summary>The add-ins' commands.</summary>
    public class Commands : IEnumerable
    {
        private readonly List<Command> commands = new List<Command>();

        public Command Add(string AddInName, string Name)
        {
            Command command = new Command(AddInName, Name);
            commands.Add(command);
            return command;
        }

        public IEnumerator GetEnumerator()
        {
            return commands.GetEnumerator();
        }
    }

    /// <summary>The base of the objects that the host calls back.</summary>
    public interface ICallbackBase
    {
    }

    /// <summary>An add-in's command: the host raises Click and asks UpdateState.</summary>
    public class Command : ICommand
    {
        internal Command(string addInName, string name)
        {
            RegisteredAddInName = addInName;
            RegisteredName = name;
        }

        public event ICommandEvents_ClickEventHandler Click;
        public event ICommandEvents_UpdateStateEventHandler UpdateState;

        public string RegisteredAddInName { get; private set; }
        public string RegisteredName { get; private set; }
        public string Caption { get; set; }
        public string ImagePath { get; set; }
        public string ToolTip { get; set; }
        public bool BasicCommand { get; set; }
        public string LargeImagePath { get; set; }

        /// <summary>The menu this command was put in; mmDynamicMenuNone when none.</summary>
        public MmDynamicMenu DynamicMenu { get; private set; }

        public void SetDynamicMenu(MmDynamicMenu newMenu, bool isMutable = false)
        {
            DynamicMenu = newMenu;
        }

        /// <summary>What the host does when the user clicks the command.</summary>
        public void Invoke()
        {
            if (Click != null)
            {
                Click();
            }
        }

        /// <summary>What the host asks before it draws the command.</summary>
        public void QueryState(ref bool enabled, ref bool isChecked)
        {
            if (UpdateState != null)
            {
                UpdateState(ref enabled, ref isChecked);
            }
        }
    }
}
