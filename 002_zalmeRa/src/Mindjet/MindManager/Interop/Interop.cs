namespace Mindjet.MindManager.Interop {
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	#pragma warning disable 108

	/// <summary>
	/// Defines an object that can be invoked from a <see cref="Command"/> object
	/// </summary>
	[ComImport()]
	[Guid("4B6797A2-1507-4AC0-9002-5F852C4DFC41")]
	public interface ICommand : ICallbackBase
	{
		
		/// <summary>
		/// Read-only: The name of the AddIn that created this command, as specified by the first argument of <c>Command.Add()</c>
		/// </summary>
		[DispId(0x20)]
		string RegisteredAddInName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0x20)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		/// <summary>
		/// Read-only: The name of the command, as specified by the second argument of <c>Command.Add()</c>
		/// </summary>
		[DispId(0x21)]
		string RegisteredName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0x21)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		/// <summary>
		/// Primary text displayed on this command's buttons
		/// <para/>
		/// This is also the name that appears in MindManager's keyboard mapping UI (Tools &gt; Customize &gt; Keyboard)
		/// (Note that MindManager determines whether clicking a button should invoke the command automatically, based on the contents of this string.
		/// If the string starts with a period or starts with a hyphen immediately followed by a period, then clicking
		/// the button will cause dropdown behavior, rather than ivocation)
		/// </summary>
		[DispId(0x22)]
		string Caption
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0x22)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0x22)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// Path to the small image shown on this command's buttons
		/// </summary>
		[DispId(0x23)]
		string ImagePath
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0x23)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0x23)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// Text appearing in a tooltip for this command
		/// </summary>
		[DispId(0x25)]
		string ToolTip
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0x25)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0x25)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// Associate a dynamic menu with this command
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x65)]
		void SetDynamicMenu([In] MmDynamicMenu newMenu, [In] bool isMutable = false);
		
		/// <summary>
		/// (OBSOLETE: no longer has any effect)
		/// <para/>
		/// True if this command is the same as one that already exists in MindManager's core
		/// (e.g. a command that can appear in the 'basic' MindManager Ribbon. Commands
		/// like "cut", "paste", "insert map part", etc.), or false if this is a brand new command
		/// <para/>
		/// When you create a command that basically replicates a core command, set this
		/// to true, and the button for this command will be placed where appropriate is available,
		/// and will be disabled/enabled, checked/unchecked automatically as appropriate
		/// <para/>
		/// If false, you are responsible for making this command's button visible/enabled/
		/// disabled/checked/unchecked using the <c>IControl</c> interface.
		/// <para/>
		/// See also <c>"Determine whether to use a basic command in Ribbon UI"</c>
		/// </summary>
		[DispId(0xea61)]
		bool BasicCommand
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0xea61)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0xea61)]
			[param: In]
			set;
		}
		
		/// <summary>
		/// Path to the large image shown on this command's buttons
		/// </summary>
		[DispId(0x11171)]
		string LargeImagePath
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0x11171)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0x11171)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
	
	public delegate void ICommandEvents_ClickEventHandler();
	
	public delegate void ICommandEvents_UpdateStateEventHandler([In, Out] ref bool pEnabled, [In, Out] ref bool pChecked);
	
	/// <summary>
	/// A collection of all the available controls (<see cref="Control"/> objects) for a <see cref="RibbonTab"/> object
	/// </summary>
	[ComImport()]
	[Guid("E9FB3F2D-1710-492B-987B-18DC000E8821")]
	[DefaultMember("Item")]
	public interface IControls : IEnumerable
	{
		
		/// <summary>
		/// Add a new <see cref="Control"/> object, pointing to the supplied command object, to the <see cref="RibbonTab"/> object
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(100)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Control AddButton([In, MarshalAs(UnmanagedType.Interface)] Command pCommand, [In] int index = (int)(0));
	}

	[ComImport()]
	[Guid("C8574969-FEBE-45A4-970B-5DB65C70BCA0")]
	[DefaultMember("Item")]
	public interface IDocuments : IEnumerable
	{
		
		/// <summary>
		/// Opens an existing MindManager document, with the specified path, password on the local filesystem
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x66)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Document Open([In, MarshalAs(UnmanagedType.BStr)] string pFileName, [In, MarshalAs(UnmanagedType.BStr)] string pPassword = "", [In] bool Visible = true);
	}

	#pragma warning restore 108

	/// <summary>
	/// Values that represent dynamic menus in MindManager
	/// </summary>
	public enum MmDynamicMenu : int
	{
		
		/// <summary>
		/// None
		/// </summary>
		mmDynamicMenuNone = 0,
		
		/// <summary>
		/// File menu
		/// </summary>
		mmDynamicMenuFile = 1,
		
		/// <summary>
		/// Send To menu
		/// </summary>
		mmDynamicMenuSendTo = 2,
		
		/// <summary>
		/// Edit menu
		/// </summary>
		mmDynamicMenuEdit = 3,
		
		/// <summary>
		/// No longer has any effect
		/// </summary>
		mmDynamicMenuClear = 4,
		
		/// <summary>
		/// No longer has any effect
		/// </summary>
		mmDynamicMenuSelect = 5,
		
		/// <summary>
		/// View menu
		/// </summary>
		mmDynamicMenuView = 6,
		
		/// <summary>
		/// Insert menu
		/// </summary>
		mmDynamicMenuInsert = 7,
		
		/// <summary>
		/// Format menu
		/// </summary>
		mmDynamicMenuFormat = 8,
		
		/// <summary>
		/// Style menu
		/// </summary>
		mmDynamicMenuStyle = 9,
		
		/// <summary>
		/// Map Marker menu
		/// <para/>
		/// <note>Note that this dynamic menu type is not visible in some MindManager
		/// UI versions</note>
		/// </summary>
		mmDynamicMenuMapMarker = 10,
		
		/// <summary>
		/// Tools menu
		/// </summary>
		mmDynamicMenuTools = 11,
		
		/// <summary>
		/// No longer has any effect
		/// </summary>
		mmDynamicMenuMacros = 12,
		
		/// <summary>
		/// Action menu
		/// </summary>
		mmDynamicMenuActions = 13,
		
		/// <summary>
		/// Filter menu
		/// </summary>
		mmDynamicMenuFilter = 14,
		
		/// <summary>
		/// Window menu
		/// </summary>
		mmDynamicMenuWindow = 15,
		
		/// <summary>
		/// Help main menu
		/// </summary>
		mmDynamicMenuHelp = 16,
		
		/// <summary>
		/// Context menu for topics
		/// </summary>
		mmDynamicMenuContextTopic = 17,
		
		/// <summary>
		/// Context menu for boundaries
		/// </summary>
		mmDynamicMenuContextBoundary = 18,
		
		/// <summary>
		/// Context menu for relationship lines
		/// </summary>
		mmDynamicMenuContextRelationship = 19,
		
		/// <summary>
		/// Context menu for notes
		/// </summary>
		mmDynamicMenuContextNotes = 20,
		
		/// <summary>
		/// Context menu for map parts
		/// <para/>
		/// See also <c>mmDynamicMenuContextLibraryMapPart</c>
		/// </summary>
		mmDynamicMenuContextMapPart = 21,
		
		/// <summary>
		/// Context menu in map canvas
		/// </summary>
		mmDynamicMenuContextMapBackground = 22,
		
		/// <summary>
		/// Context menu for tabs at the bottom of the map
		/// </summary>
		mmDynamicMenuContextMdiTab = 23,
		
		/// <summary>
		/// Topic menu (However the whole menu will never dynamically appear.
		/// This selects an entry from that menu)
		/// </summary>
		mmDynamicMenuTopic = 24,
		
		/// <summary>
		/// The "New" submenu of the file menu (File &gt; New...)
		/// </summary>
		mmDynamicMenuFileNew = 25,
		
		/// <summary>
		/// File menu's "Open Recent" submenu (File &gt; Open Recent...)
		/// </summary>
		mmDynamicMenuFileOpen = 26,
		
		/// <summary>
		/// File menu's "Import" submenu (File &gt; Import...)
		/// </summary>
		mmDynamicMenuImport = 27,
		
		/// <summary>
		/// File menu's "Export" submenu (File &gt; Export...)
		/// </summary>
		mmDynamicMenuExport = 28,
		
		/// <summary>
		/// Context menu for map parts that are from the map parts library area
		/// on the left part of the Map Part pane of MindManager
		/// <para/>
		/// See also <c>mmDynamicMenuContextMapPart</c>
		/// </summary>
		mmDynamicMenuContextLibraryMapPart = 29,
		
		/// <summary>
		/// File menu's Save As submenu (File &gt; Save As...)
		/// </summary>
		mmDynamicMenuFileSaveAs = 30,
		
		/// <summary>
		/// No longer has any effect
		/// </summary>
		mmDynamicMenuFilePrepare = 31,

		/// <summary>
		/// File menu's Info submenu (File &gt; Info...)
		/// </summary>
		mmDynamicMenuFileInfo = 31,

		/// <summary>
		/// No longer has any effect
		/// </summary>
		mmDynamicMenuFileSend = 32,
		
		/// <summary>
		/// Insert/Paste menu button in newer MindManager UI versions
		/// </summary>
		mmDynamicMenuRibbonPaste = 33,
		
		/// <summary>
		/// Insert/Copy menu button in newer MindManager UI versions
		/// <para/>
		/// <note>This dynamic menu type is no longer used in MindManager 18</note>
		/// </summary>
		mmDynamicMenuRibbonCopy = 34,
		
		/// <summary>
		/// Insert/Topic menu button in newer MindManager UI versions
		/// </summary>
		mmDynamicMenuRibbonTopic = 35,
		
		/// <summary>
		/// Insert/Link menu button in newer MindManager UI versions
		/// </summary>
		mmDynamicMenuRibbonHyperlink = 36,
		
		/// <summary>
		/// Insert/More menu button in newer MindManager UI versions
		/// </summary>
		mmDynamicMenuRibbonDetail = 37,
		
		/// <summary>
		/// Insert/Find and Replace menu button in newer MindManager UI versions
		/// </summary>
		mmDynamicMenuRibbonFind = 38,
		
		/// <summary>
		/// Ribbon Map tab's View menu in newer MindManager UI versions
		/// </summary>
		mmDynamicMenuRibbonMapView = 39,
		
		/// <summary>
		/// Ribbon Map tab's Show/Hide menu in newer MindManager UI versions
		/// </summary>
		mmDynamicMenuRibbonShowHide = 40,
		
		/// <summary>
		/// Insert/Image menu button in newer MindManager UI versions
		/// </summary>
		mmDynamicMenuRibbonImage = 41,
		
		/// <summary>
		/// Insert/Attachment menu button in newer MindManager UI versions
		/// </summary>
		mmDynamicMenuRibbonAttachment = 42,
		
		/// <summary>
		/// Insert/Alert menu button in newer MindManager UI versions
		/// </summary>
		mmDynamicMenuRibbonAlert = 43,
		
		/// <summary>
		/// Context menu for tasks
		/// </summary>
		mmDynamicMenuContextTaskInfo = 44,
		
		/// <summary>
		/// Context menu for text markers
		/// </summary>
		mmDynamicMenuContextTextMarkers = 45,
		
		/// <summary>
		/// Context menu for comments
		/// </summary>
		mmDynamicMenuContextComments = 46,
		
		/// <summary>
		/// Context menu for bookmarks
		/// </summary>
		mmDynamicMenuContextBookmark = 47,
		
		/// <summary>
		/// Context menu for topic labels
		/// <para/>
		/// Those are the ellipsis buttons that appear when you hover over
		/// a task, bookmark, topic number or floating topic order number.
		/// They contain actions like "Add bookmark", "Add task", etc.
		/// </summary>
		mmDynamicMenuContextLabel = 48,
		
		/// <summary>
		/// Context menu for topic alerts
		/// </summary>
		mmDynamicMenuContextAlert = 49,
		
		/// <summary>
		/// Context menu for topic attachments
		/// </summary>
		mmDynamicMenuContextAttachment = 50,
		
		/// <summary>
		/// Context menu for hyperlinks
		/// </summary>
		mmDynamicMenuContextHyperlink = 51,
		
		/// <summary>
		/// File menu's Print submenu (File &gt; Print)
		/// </summary>
		mmDynamicMenuFilePrint = 52,
		
		/// <summary>
		/// File menu's Catalyst submenu (File &gt; Catalyst...)
		/// </summary>
		mmDynamicMenuFileCatalyst = 53,
		
		/// <summary>
		/// File menu's Help submenu (File &gt; Help)
		/// </summary>
		mmDynamicMenuFileHelp = 54,
		
		/// <summary>
		/// File menu's Share submenu (File &gt; Share)
		/// </summary>
		mmDynamicMenuFileShare = 55,
		
		/// <summary>
		/// No longer has any effect
		/// </summary>
		mmDynamicMenuFilePDF = 56,
		
		/// <summary>
		/// No longer has any effect
		/// </summary>
		mmDynamicMenuFileExportBottom = 57,
		
		/// <summary>
		/// Slides tab's View menu (Slides tab &gt; View)
		/// </summary>
		mmDynamicMenuRibbonSlides = 58,
		
		/// <summary>
		/// Context menu for slides tab context menus (e.g. right-clicking on a slide)
		/// </summary>
		mmDynamicMenuContextSlides = 59,
		
		/// <summary>
		/// File Menu's Save submenu (File&gt;Save)
		/// </summary>
		mmDynamicMenuFileSave = 60,
		
		/// <summary>
		/// File menu's Import submenu (File &gt; Import...) that appears at the end of the menu
		/// <para/>
		/// <note>This dynamic menu type is no longer used in MindManager 22</note>
		/// </summary>
		mmDynamicMenuImportBottom = 61,
		
		/// <summary>
		/// Context menu for hyperlinks (top branch "open" menu that opens the hyperlink)
		/// <para/>
		/// <note>This dynamic menu type has no longer any effect in MindManager 20 and newer</note>
		/// </summary>
		mmDynamicMenuContextHyperlinkOpen = 62,
		
		/// <summary>
		/// File menu's Send To submenu (File &gt; Send To) that appears at the end of the menu
		/// <para/>
		/// <note>This dynamic menu type has no longer any effect in MindManager 24 and newer</note>
		/// </summary>
		mmDynamicMenuSendToBottom = 63,
	}
}
