// Stands in for the application's own native C++ classes (the MFC shell around the editor:
// application, documents, templates, frames, views, panes, dialogs, geometry and the gcroot
// holders of the managed objects). That shell does not exist here; each is an empty native-layout
// placeholder reached through pointers and offsets.

internal struct CEditAutocompleteSettDlg { }
internal struct CFilterBar { }
internal struct CFindDlg { }
internal struct CMFCWindowsManagerDialog2 { }
internal struct CMainFrame { }
internal struct CNotesView { }
internal struct CPictureView { }
internal struct CScriptOptionsDlg { }
internal struct CScriptView { }
internal struct CSplashWnd { }
internal struct CSrt2DocTemplate { }
internal struct CSrtApp { }
internal struct CSrtDoc { }
internal struct CSrtDocManager { }
internal struct CSrtDocTemplate { }
internal struct CSrtDocTemplateBase { }
internal struct CUseResources { }
internal struct CWelcomeDocTemplate { }
internal struct GridHandleHolder { }
internal struct ImageHandleHolder { }
internal struct UndoHandleHolder { }
internal struct Point2D { }
internal struct Rect2D { }
internal struct CUcs2D { }
internal struct SrtFltFile { }
internal struct SrtProperties { }

internal struct CFileView
{
    internal struct FileItem { }
}
