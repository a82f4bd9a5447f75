// Stands in for the MFC class library (afxwin.h and related headers): the classes that the
// inlined MFC code in Module1*.cs points at. They only run inside the MFC shell, which does not
// exist here, so each is an empty native-layout placeholder reached through pointers and offsets.

internal struct AFX_MSGMAP { }
internal struct CArchive { }
internal struct CBasePane { }
internal struct CBitmap { }
internal struct CBrush { }
internal struct CButton { }
internal struct CDC { }
internal struct CDataExchange { }
internal struct CDialogBar { }
internal struct CDocManager { }
internal struct CDockSite { }
internal struct CDockablePane { }
internal struct CFont { }
internal struct CFormView { }
internal struct CFrameImpl { }
internal struct CFrameWnd { }
internal struct CGdiObject { }
internal struct CImageList { }
internal struct CMDIFrameWndEx { }
internal struct CMFCPopupMenu { }
internal struct CMFCToolBarButton { }
internal struct CMFCToolTipInfo { }
internal struct CMFCWindowsManagerDialog { }
internal struct CMenu { }
internal struct CMultiDocTemplate { }
internal struct CObject { }
internal struct CPane { }
internal struct CPaneDivider { }
internal struct CPaneFrameWnd { }
internal struct CPlex { }
internal struct CPoint { }
internal struct CRect { }
internal struct CRgn { }
internal struct CRuntimeClass { }
internal struct CSize { }
internal struct CTreeCtrl { }
internal struct CView { }
internal struct CWaitCursor { }
internal struct CWinApp { }
internal struct CWinAppEx { }
internal struct CWinThread { }
internal struct CWnd { }
internal struct NodeList { }
internal struct AFX_MODULE_STATE { }
