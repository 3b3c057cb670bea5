// Stand-in for the MindManager type library: MindManager is a host program that can't run here.
// The ribbon keeps its tabs, groups and buttons in lists; each Add inserts at the index given.
namespace Mindjet.MindManager.Interop
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>The host's ribbon.</summary>
    public class Ribbon
    {
        private readonly RibbonTabs tabs = new RibbonTabs();

        public RibbonTabs Tabs { get { return tabs; } }
    }

    public class RibbonTabs : IEnumerable
    {
        private readonly List<ribbonTab> tabs = new List<ribbonTab>();

        public int Count { get { return tabs.Count; } }

        public ribbonTab Add(int Index, string DisplayName, string Uri)
        {
            ribbonTab tab = new RibbonTab(DisplayName, Uri);
            tabs.Insert(Index, tab);
            return tab;
        }

        public IEnumerator GetEnumerator()
        {
            return tabs.GetEnumerator();
        }
    }

    public interface ribbonTab
    {
        string DisplayName { get; }
        string Uri { get; }
        RibbonGroups Groups { get; }
    }

    public class RibbonTab : ribbonTab
    {
        private readonly RibbonGroups groups = new RibbonGroups();

        internal RibbonTab(string displayName, string uri)
        {
            DisplayName = displayName;
            Uri = uri;
        }

        public string DisplayName { get; private set; }
        public string Uri { get; private set; }
        public RibbonGroups Groups { get { return groups; } }
    }

    public class RibbonGroups : IEnumerable
    {
        private readonly List<RibbonGroup> groups = new List<RibbonGroup>();

        public int Count { get { return groups.Count; } }

        public RibbonGroup Add(int Index, string DisplayName, string Uri, string ImagePath)
        {
            // The image path is dropped in this stub, so a group has no image, unlike MindManager,
            // which loads the image at that path for the group.
            RibbonGroup group = new RibbonGroup(DisplayName, Uri);
            groups.Insert(Index, group);
            return group;
        }

        /// <summary>The group with this Uri, or null.</summary>
        public RibbonGroup FindRibbonGroupByUri(string Uri)
        {
            return groups.Find(group => group.Uri == Uri);
        }

        public IEnumerator GetEnumerator()
        {
            return groups.GetEnumerator();
        }
    }

    public interface ribbonGroup
    {
        string DisplayName { get; }
        string Uri { get; }
        IControls GroupControls { get; }
    }

    public class RibbonGroup : ribbonGroup
    {
        private readonly Controls controls = new Controls();

        internal RibbonGroup(string displayName, string uri)
        {
            DisplayName = displayName;
            Uri = uri;
        }

        public string DisplayName { get; private set; }
        public string Uri { get; private set; }
        public IControls GroupControls { get { return controls; } }
    }

    /// <summary>The buttons of a group.</summary>
    public class Controls : IControls
    {
        private readonly List<Control> controls = new List<Control>();

        public Control AddButton(Command pCommand, int index = 0)
        {
            Control button = new Control(pCommand);
            controls.Insert(index, button);
            return button;
        }

        public IEnumerator GetEnumerator()
        {
            return controls.GetEnumerator();
        }
    }

    /// <summary>A button that fires a command.</summary>
    public interface RibbonButton
    {
        Command Command { get; }
    }

    public class Control : RibbonButton
    {
        internal Control(Command command)
        {
            Command = command;
        }

        public Command Command { get; private set; }
    }
}
