/*
 * Wraps a MindManager application's ribbon tabs and command collection so an add-in can create
 * tabs, groups and commands without duplicating ones already present. Each create method first
 * searches the existing collection, by URI or by registered name, and returns any match, adding a
 * new item only when none is found. The constructor captures the tab collection, application and
 * add-in name that every method relies on.
 */
using System;
using System.Linq;
using Mindjet.MindManager.Interop;

namespace cyteZa
{
    public class Ribbon
    {
        private RibbonTabs mmRibbonTabs;
        private Application mmApplication;
        private String addInName;
                
        #region Constructors
        public Ribbon(Application mmApplication, String addInName)
        {
            this.mmRibbonTabs = mmApplication.Ribbon.Tabs;
            this.mmApplication = mmApplication;
            this.addInName = addInName;
        }
        #endregion

        #region Public Methods
        public ribbonTab CreateRibbonTab(String ribbonDisplayName, String ribbonURI, int ribbonIndex)
        {
            ribbonTab RibbonTab = null;
            RibbonTab = FindRibbonTab(ribbonURI);
            if (RibbonTab != null)
                return RibbonTab; // Failsafe incase the tab has already been created
            else
                return mmRibbonTabs.Add(ribbonIndex, ribbonDisplayName, ribbonURI);
        }
        public ribbonTab CreateRibbonTab(String ribbonDisplayName, String ribbonURI)
        {
            // Passing the current tab count as the index places the new tab after the existing
            // ones; with 5 tabs, Add receives 5.
            return CreateRibbonTab(ribbonDisplayName, ribbonURI, mmRibbonTabs.Count);
        }
        public ribbonTab FindRibbonTab(String ribbonURI)
        {
            foreach (ribbonTab RibTab in mmRibbonTabs)
            {
                // Uri is compared with exact, case-sensitive string equality.
                if (RibTab.Uri == ribbonURI)
                    return RibTab;
            }
            return null;
        }
        public RibbonGroup CreateGrouponTab(ribbonTab ribbontab, String Displayname, String URI, int groupIndex)
        {
            foreach(RibbonGroup item in ribbontab.Groups)
            {
                if (item.Uri == URI)
                    return item; // Failsafe incase the group has already been created
            }
            // groupIndex is reduced by one before Add, so the overload's Count + 1 becomes Count;
            // with 3 groups, Add receives 3.
            return ribbontab.Groups.Add(groupIndex-1, Displayname,URI,String.Empty);
        }
        public RibbonGroup CreateGrouponTab(ribbonTab ribbontab, String Displayname, String URI)
        {
            return CreateGrouponTab(ribbontab, Displayname, URI, ribbontab.Groups.Count + 1);        
        }
        public Command CreateCommand(String commandName, String caption, Boolean isBasicCommand)
        {
            Commands commands = mmApplication.Commands;
            foreach (Command item in commands)
            {
                // Both names must match, so a same-named command registered by another add-in is
                // not reused.
                if (item.RegisteredName == commandName && item.RegisteredAddInName == addInName)
                    return item; // Failsafe incase the command has already been created
            }

            // Caption and BasicCommand are set only on new commands; a reused command keeps its
            // existing values.
            Command command = commands.Add(addInName, commandName);
            command.Caption = caption;
            command.BasicCommand = isBasicCommand;
            return command;
        }
        public RibbonGroup FindribbonGrouponTab(ribbonTab addintab, string ribbongroupURI)
        {
            return addintab.Groups.FindRibbonGroupByUri(ribbongroupURI);
        }
        #endregion
    }
}
