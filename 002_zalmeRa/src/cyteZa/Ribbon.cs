/*
 * Gets MindManager ribbon tabs, ribbon groups and commands for an add-in without making
 * duplicates. Each Create method first searches the existing items, by URI or by command name plus
 * add-in name, and returns any match. It adds a new item only when nothing matches. The
 * constructor caches the application, its ribbon tab collection and the add-in name, which later
 * calls read. A tab returned by CreateRibbonTab or FindRibbonTab is what the group methods take.
 */
namespace cyteZa
{
	using System;
	using System.Drawing.Design;
	using System.Linq;
	using Mindjet.MindManager.Interop;

	public class Ribbon
	{
		private Mindjet.MindManager.Interop.RibbonTabs mmRibbonTabs;
		private Mindjet.MindManager.Interop.Application mmApplication;
		private string addInName;

		public Ribbon(Mindjet.MindManager.Interop.Application mmApplication, string addInName)
		{
			this.mmRibbonTabs = mmApplication.Ribbon.Tabs;
			this.mmApplication = mmApplication;

			this.addInName = addInName;
		}

		public Mindjet.MindManager.Interop.ribbonTab CreateRibbonTab(string ribbonDisplayName, string ribbonURI, int ribbonIndex)
		{
			//Find existing ribbon
			Mindjet.MindManager.Interop.ribbonTab mmribbontab = null;
			mmribbontab = this.FindRibbonTab(ribbonURI);
			// An existing tab with the same URI is returned as is, so ribbonDisplayName and
			// ribbonIndex are ignored on repeat calls.
			if (mmribbontab != null) { return mmribbontab; }//existing ribbon found

			//else create new ribbon
			//create ribbon in specified index position.
			return mmRibbonTabs.Add(ribbonIndex, ribbonDisplayName, ribbonURI);
		}

		public Mindjet.MindManager.Interop.ribbonTab CreateRibbonTab(string ribbonDisplayName, string ribbonURI)
		{
			//By default ribbons will get created at the very end. i.e in last position
			return CreateRibbonTab(ribbonDisplayName, ribbonURI, this.mmRibbonTabs.Count);
		}

		public Mindjet.MindManager.Interop.ribbonTab FindRibbonTab(string ribbonURI)
		{
			foreach (Mindjet.MindManager.Interop.ribbonTab ribbontab in this.mmRibbonTabs)
			{
				// String == is an ordinal, case-sensitive comparison, so URIs must match exactly.
				if (ribbontab.Uri == ribbonURI)
				{
					//found existing ribbontab
					return ribbontab;
				}
			}
			return null;
		}

		public Mindjet.MindManager.Interop.RibbonGroup CreateGrouponTab(Mindjet.MindManager.Interop.ribbonTab ribbontab, string Displayname, string URI, int groupIndex)
		{
			//Find existing ribbon Group in ribbon Tab; if not create new one
			foreach (Mindjet.MindManager.Interop.RibbonGroup rg in ribbontab.Groups)
			{
				if (rg.Uri == URI)
				{
					return rg;
				}
			}

			//no existing ribbon group found.
			return ribbontab.Groups.Add(groupIndex - 1, Displayname, URI, string.Empty);
		}

		public Mindjet.MindManager.Interop.RibbonGroup CreateGrouponTab(Mindjet.MindManager.Interop.ribbonTab ribbontab, string Displayname, string URI)
		{			
			int groupCount = ribbontab.Groups.Count;
			// groupIndex is one-based here. With 3 groups, 4 is passed, and the other overload
			// subtracts one, so the group is added at index 3, the end.
			return CreateGrouponTab(ribbontab, Displayname, URI, groupCount + 1);
		}

		public Mindjet.MindManager.Interop.Command CreateCommand(string commandName, string caption, bool isBasicCommand)
		{
			Mindjet.MindManager.Interop.Commands commands = this.mmApplication.Commands;

			foreach (Mindjet.MindManager.Interop.Command command in commands)
			{
				// A match needs both names, so a command with the same name from another add-in is
				// not reused. A found command keeps its caption and BasicCommand setting, and the
				// arguments are ignored.
				if (command.RegisteredName == commandName && command.RegisteredAddInName == this.addInName)
				{
					return command;//command exists already.
				}
			}

			//else create command
			Mindjet.MindManager.Interop.Command newcommand = commands.Add(this.addInName, commandName);
			newcommand.Caption = caption;
			newcommand.BasicCommand = isBasicCommand;
			return newcommand;
		}

		public Mindjet.MindManager.Interop.RibbonGroup FindribbonGrouponTab(Mindjet.MindManager.Interop.ribbonTab addintab, string ribbongroupURI)
		{
			// Delegates the search to the groups collection's own URI lookup, unlike the loop in
			// CreateGrouponTab.
			return addintab.Groups.FindRibbonGroupByUri(ribbongroupURI);
		}
	}
}
