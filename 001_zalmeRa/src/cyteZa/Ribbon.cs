/*
 * Finds or creates ribbon tabs, groups and commands on the host application. Each create method
 * first looks for an existing item and returns it, so repeated calls add no duplicates. Tabs and
 * groups are matched by Uri, and commands by registered name together with the add-in name. The
 * overloads without an index append at the end: tabs use the current tab count, and groups use
 * count + 1, which the group method turns back into a zero-based position by subtracting one.
 */
using System;
using Mindjet.MindManager.Interop;

namespace cyteZa
{
    /// <summary>
    /// This class extends MindManager by enabling new commands on the ribbon bar.
    /// In MindManager terms: extension of the ribbon controller
    /// </summary>
    public class Ribbon
    {
        /// <summary>
        /// Tab collection captured once at construction; every tab lookup and addition goes through
        /// it.
        /// </summary>
        private Mindjet.MindManager.Interop.RibbonTabs mmRibbonTabs;
        private Mindjet.MindManager.Interop.Application mmApplication;
        /// <summary>
        /// Paired with the command name when matching, so a same-named command registered by
        /// another add-in is not reused.
        /// </summary>
        private string addInName;

        public Ribbon(Mindjet.MindManager.Interop.Application mmApplication, string addInName)
        {
            mmRibbonTabs = mmApplication.Ribbon.Tabs;
            this.mmApplication = mmApplication;
            this.addInName = addInName;
        }

        /// <summary>
        /// An existing tab with ribbonURI is returned as is, and the display name and index are
        /// then ignored; otherwise a new tab is inserted at ribbonIndex.
        /// </summary>
        public Mindjet.MindManager.Interop.ribbonTab CreateRibbonTab(string ribbonDisplayName, string ribbonURI, int ribbonIndex)
        {
            Mindjet.MindManager.Interop.ribbonTab tab = null;
            tab = FindRibbonTab(ribbonURI);                    // try to find already existing tab with the specified URI

            if (tab != null) { return tab; }                // if found return that tab.
            // else ...
            return mmRibbonTabs.Add(ribbonIndex, ribbonDisplayName, ribbonURI);  // Add new tab at index desired tab on the ribbon controller    
        }

        /// <summary>
        /// Appends by passing the current tab count as the index; with 5 tabs the new tab goes to
        /// index 5.
        /// </summary>
        public Mindjet.MindManager.Interop.ribbonTab CreateRibbonTab(string ribbonDisplayName, string ribbonURI)
        {
            int ribboncount = mmRibbonTabs.Count;
            return CreateRibbonTab(ribbonDisplayName, ribbonURI, ribboncount);
        }

        /// <summary>
        /// Linear search with exact string comparison of Uri; returns null when no tab matches.
        /// </summary>
        public Mindjet.MindManager.Interop.ribbonTab FindRibbonTab(string ribbonURI)
        {
            foreach (Mindjet.MindManager.Interop.ribbonTab ribbontab in mmRibbonTabs)  // iterate through mmRibbonTabs to see if desired tab exists already.
            {
                if (ribbontab.Uri == ribbonURI)
                { return ribbontab; }
            }
            return null;
        }

        /// <summary>
        /// groupIndex is one-based here, because Add receives groupIndex - 1: passing 1 puts the
        /// group first. A group already carrying URI is returned unchanged, wherever it sits.
        /// </summary>
        public Mindjet.MindManager.Interop.RibbonGroup CreateGrouponTab(Mindjet.MindManager.Interop.ribbonTab ribbontab,
                                                                   string Displayname,
                                                                   string URI,
                                                                   int groupIndex)
        {
            foreach (Mindjet.MindManager.Interop.RibbonGroup ribbongroup in ribbontab.Groups)
            // iterate through ribbonGroups collections of existing ribbontab to see if desired group already exists
            {
                if (ribbongroup.Uri == URI)
                {
                    return ribbongroup;
                }
            }

            return ribbontab.Groups.Add(groupIndex - 1, Displayname, URI, string.Empty);

        }

        public Mindjet.MindManager.Interop.RibbonGroup CreateGrouponTab(Mindjet.MindManager.Interop.ribbonTab ribbontab,
                                                                        string Displayname,
                                                                        string URI)
        {
            // Count + 1 becomes Count after the subtraction, i.e. after the last group; with 3
            // groups the new one gets index 3.
            return CreateGrouponTab(ribbontab, Displayname, URI, ribbontab.Groups.Count + 1);
        }

        /// <summary>
        /// Only a newly created command gets caption and BasicCommand set; a command found by name
        /// and add-in name keeps its current values.
        /// </summary>
        public Mindjet.MindManager.Interop.Command CreateCommand(string commandName, string caption, bool isBasicCommand)
        {
            Mindjet.MindManager.Interop.Commands commands = mmApplication.Commands;

            foreach (Mindjet.MindManager.Interop.Command cmd in commands) // iterate through Command collection of application to see if desired command already exists
            {
                if ((cmd.RegisteredName == commandName) && (cmd.RegisteredAddInName == addInName))
                { return cmd; }
            }

            // if not found create new Command
            Mindjet.MindManager.Interop.Command newcommand = commands.Add(addInName, commandName);
            newcommand.Caption = caption;
            newcommand.BasicCommand = isBasicCommand;

            return newcommand;

        }
        public Mindjet.MindManager.Interop.RibbonGroup FindribbonGrouponTab(Mindjet.MindManager.Interop.ribbonTab addintab, string ribbongroupURI)
{
            // Uses the collection's own lookup by URI instead of iterating as CreateGrouponTab
            // does.
            return addintab.Groups.FindRibbonGroupByUri(ribbongroupURI);
}
    }


}
