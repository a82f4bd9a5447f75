// Stands in for the Win32 SDK headers (windef.h, winuser.h, wingdi.h, commctrl.h, winnt.h): the
// structures and handle types that Module1*.cs and the editor pass by pointer. Empty placeholders.

internal struct HBITMAP__ { }
internal struct HDC__ { }
internal struct HFONT__ { }
internal struct HMENU__ { }
internal struct HBRUSH__ { }
internal struct HICON__ { }
internal struct HINSTANCE__ { }
internal struct HRGN__ { }
internal struct _RTL_CRITICAL_SECTION { }
internal struct _TREEITEM { }
internal struct _devicemodeW { }
internal struct tagCREATESTRUCTW { }
internal struct tagLOGFONTW { }
internal struct tagMSG { }
internal struct tagPOINT { }
internal struct tagRECT { }
internal struct tagTOOLINFOW { }

/// <summary>
/// A window handle (HWND__). The editor keeps the handle of the window that receives its posted
/// messages as a WindowHandle pointer.
/// </summary>
internal struct WindowHandle { }
