using Mindjet.MindManager.Interop;
using System;
using System.Linq;

namespace cyteZa
{
	public class Ribbon
	{
		private RibbonTabs mmRibbonTabs;
		private Application mmApplication;
		private String addInName;

		/// <summary>       
		/// Constructor
		/// Opens the Ribbon object model.
		/// </summary>
		/// <param name="mmApplication">The MindManager Application object.</param>
		/// <param name="addInName">The name of the add-in on behalf of which extensible UI components are created.</param>
		public Ribbon(Application mmApplication, String addInName) 
		{
			mmRibbonTabs = mmApplication.Ribbon.Tabs;
			this.mmApplication = mmApplication;
			this.addInName = addInName;
		}

		/// <summary>
		/// Create New Ribbon Tab with single parameter
		/// </summary>
		/// <param name="ribbonDisplayName"></param>
		/// <param name="ribbonURI"></param>
		/// <param name="ribbonIndex"></param>
		/// <returns>ribbonTab</returns>
		public ribbonTab CreateRibbonTab(string ribbonDisplayName, string ribbonURI, int ribbonIndex)
		{
			ribbonTab rtFound = null;

			// Given the specific ribbonURI passed through , deterine if it's already been added to the application
			rtFound = FindRibbonTab(ribbonURI);

			// If ribbonURI not found add a new ribbon tab
			if (rtFound != null)
				return rtFound;
			else
				return mmRibbonTabs.Add(ribbonIndex, ribbonDisplayName, ribbonURI);
		}

		/// <summary>
		/// Create a new ribbon Tab with given display name, and uri
		/// </summary>
		/// <param name="ribbonDisplayName"></param>
		/// <param name="ribbonURI"></param>
		/// <returns></returns>
		public ribbonTab CreateRibbonTab(string ribbonDisplayName, string ribbonURI)
		{
			return this.CreateRibbonTab(ribbonDisplayName, ribbonURI, mmRibbonTabs.Count);
		}

		/// <summary>
		/// Take uri and search ribbons for existance
		/// </summary>
		/// <param name="ribbonURI"></param>
		/// <returns>ribbonTab that was found or null</returns>
		public ribbonTab FindRibbonTab(string ribbonURI)
		{
			// Cycle all ribbonTabs in collection and determine if the desired ribbonURI exists
			foreach (Mindjet.MindManager.Interop.ribbonTab rt in mmRibbonTabs)
			{
				if(rt.Uri == ribbonURI)
					return rt;
			}

			return null;
		}

		/// <summary>
		/// Create new Ribbon Manager Group given the required properties
		/// </summary>
		/// <param name="ribbontab"></param>
		/// <param name="Displayname"></param>
		/// <param name="URI"></param>
		/// <param name="groupIndex"></param>
		/// <returns></returns>
		public RibbonGroup CreateGrouponTab(ribbonTab ribbontab, string Displayname, string URI, int groupIndex)
		{
			//Check if the group is existing
			foreach (Mindjet.MindManager.Interop.RibbonGroup rgGroup in ribbontab.Groups)
			{
				if (rgGroup.Uri==URI)
				{
					return rgGroup;
				}

			}
			return ribbontab.Groups.Add(groupIndex - 1, Displayname, URI, string.Empty);
		}
		/// <summary>
		/// Overload to add to the end of RibbonGroup array
		/// </summary>
		/// <param name="ribbontab"></param>
		/// <param name="Displayname"></param>
		/// <param name="URI"></param>
		/// <returns></returns>
		public RibbonGroup CreateGrouponTab(ribbonTab ribbontab, string Displayname, string URI)
		{
			return this.CreateGrouponTab(ribbontab, Displayname, URI, ribbontab.Groups.Count + 1);
		}

		/// <summary>
		/// Create Command Button on custom ribbon interface
		/// </summary>
		/// <param name="commandName"></param>
		/// <param name="caption"></param>
		/// <param name="isBasicCommand"></param>
		/// <returns>Command object</returns>
		public Command CreateCommand(string commandName, string caption, bool isBasicCommand)
		{
			Commands commands = this.mmApplication.Commands;

			// Check to see if name of command is already in command collection
			foreach (Command c in commands)
			{
				if (c.RegisteredName == commandName && c.RegisteredAddInName == this.addInName)
					return c;
			}

			// If command is not found, add it to collection
			Command cNew = commands.Add( this.addInName, commandName);
			cNew.Caption = caption;
			cNew.BasicCommand = isBasicCommand;

			return cNew;
		}

		public RibbonGroup FindribbonGrouponTab(ribbonTab addintab, string ribbongroupURI)
		{
			return addintab.Groups.FindRibbonGroupByUri(ribbongroupURI);
		}


	}
}
