namespace Mindjet.MindManager.Interop
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [Guid("4B6797A2-1507-4AC0-9002-5F852C4DFC41"), CompilerGenerated, TypeIdentifier]
    [ComImport]
    public interface ICommand : ICallbackBase
    {
        [DispId(0x20)]
        string RegisteredAddInName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x20)] get; }
        [DispId(0x21)]
        string RegisteredName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x21)] get; }
        [DispId(0x22)]
        string Caption { [DispId(0x22)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x22)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x23)]
        string ImagePath { [DispId(0x23)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x23)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x25)]
        string ToolTip { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x25)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x25)] set; }
        [DispId(0x65)]
        void SetDynamicMenu([In] MmDynamicMenu newMenu, [In] bool isMutable = false);
        [DispId(0xea61)]
        bool BasicCommand { [DispId(0xea61)] get; [param: In] [DispId(0xea61)] set; }
        [DispId(0x11171)]
        string LargeImagePath { [DispId(0x11171)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x11171)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    [TypeIdentifier("1e1d4af9-6640-49c1-a33b-8ce8b47c9785", "Mindjet.MindManager.Interop.ICommandEvents_ClickEventHandler"), CompilerGenerated]
    public delegate void ICommandEvents_ClickEventHandler();

    [CompilerGenerated, TypeIdentifier("1e1d4af9-6640-49c1-a33b-8ce8b47c9785", "Mindjet.MindManager.Interop.ICommandEvents_UpdateStateEventHandler")]
    public delegate void ICommandEvents_UpdateStateEventHandler([In, Out] ref bool pEnabled, [In, Out] ref bool pChecked);

    [CompilerGenerated, DefaultMember("Item"), Guid("E9FB3F2D-1710-492B-987B-18DC000E8821"), TypeIdentifier]
    [ComImport]
    public interface IControls : IEnumerable
    {
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Control AddButton([In, MarshalAs(UnmanagedType.Interface)] Command pCommand, [In] int index = 0);
    }

    [CompilerGenerated, Guid("C8574969-FEBE-45A4-970B-5DB65C70BCA0"), TypeIdentifier, DefaultMember("Item")]
    [ComImport]
    public interface IDocuments : IEnumerable
    {
        [DispId(0x66)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Mindjet.MindManager.Interop.Document Open([In, MarshalAs(UnmanagedType.BStr)] string pFileName, [In, MarshalAs(UnmanagedType.BStr)] string pPassword = "", [In] bool Visible = true);
    }

    [TypeIdentifier("1e1d4af9-6640-49c1-a33b-8ce8b47c9785", "Mindjet.MindManager.Interop.MmDynamicMenu"), CompilerGenerated]
    public enum MmDynamicMenu
    {
        mmDynamicMenuActions = 13,
        mmDynamicMenuClear = 4,
        mmDynamicMenuContextAlert = 0x31,
        mmDynamicMenuContextAttachment = 50,
        mmDynamicMenuContextBookmark = 0x2f,
        mmDynamicMenuContextBoundary = 0x12,
        mmDynamicMenuContextComments = 0x2e,
        mmDynamicMenuContextHyperlink = 0x33,
        mmDynamicMenuContextHyperlinkOpen = 0x3e,
        mmDynamicMenuContextLabel = 0x30,
        mmDynamicMenuContextLibraryMapPart = 0x1d,
        mmDynamicMenuContextMapBackground = 0x16,
        mmDynamicMenuContextMapPart = 0x15,
        mmDynamicMenuContextMdiTab = 0x17,
        mmDynamicMenuContextNotes = 20,
        mmDynamicMenuContextRelationship = 0x13,
        mmDynamicMenuContextSlides = 0x3b,
        mmDynamicMenuContextTaskInfo = 0x2c,
        mmDynamicMenuContextTextMarkers = 0x2d,
        mmDynamicMenuContextTopic = 0x11,
        mmDynamicMenuEdit = 3,
        mmDynamicMenuExport = 0x1c,
        mmDynamicMenuFile = 1,
        mmDynamicMenuFileCatalyst = 0x35,
        mmDynamicMenuFileExportBottom = 0x39,
        mmDynamicMenuFileHelp = 0x36,
        mmDynamicMenuFileInfo = 0x1f,
        mmDynamicMenuFileNew = 0x19,
        mmDynamicMenuFileOpen = 0x1a,
        mmDynamicMenuFilePDF = 0x38,
        mmDynamicMenuFilePrepare = 0x1f,
        mmDynamicMenuFilePrint = 0x34,
        mmDynamicMenuFileSave = 60,
        mmDynamicMenuFileSaveAs = 30,
        mmDynamicMenuFileSend = 0x20,
        mmDynamicMenuFileShare = 0x37,
        mmDynamicMenuFilter = 14,
        mmDynamicMenuFormat = 8,
        mmDynamicMenuHelp = 0x10,
        mmDynamicMenuImport = 0x1b,
        mmDynamicMenuImportBottom = 0x3d,
        mmDynamicMenuInsert = 7,
        mmDynamicMenuMacros = 12,
        mmDynamicMenuMapMarker = 10,
        mmDynamicMenuNone = 0,
        mmDynamicMenuRibbonAlert = 0x2b,
        mmDynamicMenuRibbonAttachment = 0x2a,
        mmDynamicMenuRibbonCopy = 0x22,
        mmDynamicMenuRibbonDetail = 0x25,
        mmDynamicMenuRibbonFind = 0x26,
        mmDynamicMenuRibbonHyperlink = 0x24,
        mmDynamicMenuRibbonImage = 0x29,
        mmDynamicMenuRibbonMapView = 0x27,
        mmDynamicMenuRibbonPaste = 0x21,
        mmDynamicMenuRibbonShowHide = 40,
        mmDynamicMenuRibbonSlides = 0x3a,
        mmDynamicMenuRibbonTopic = 0x23,
        mmDynamicMenuSelect = 5,
        mmDynamicMenuSendTo = 2,
        mmDynamicMenuSendToBottom = 0x3f,
        mmDynamicMenuStyle = 9,
        mmDynamicMenuTools = 11,
        mmDynamicMenuTopic = 0x18,
        mmDynamicMenuView = 6,
        mmDynamicMenuWindow = 15
    }
}
