// Stands in for the native functions that the inlined MFC, ATL, CRT and Win32 code in Module1*.cs
// calls: exported Win32, COM and CRT functions are declared as imports; MFC and ATL members, the
// application's own native C++ and the short-named compiler helpers (ewd, gfr, fac, ...) belong to
// the MFC shell, which does not exist here, so their bodies only throw. The six functions of the
// picture and icon path of SrtDbStdBase (AfxGetModuleState, GetSystemMetrics, MulDiv, LoadImageW,
// DeleteObject, DestroyIcon) work: the bitmaps and icons the resource ids name are missing art, so
// each load gives a blank placeholder of the requested size.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal static unsafe class NativeMethods
{
    [DllImport("user32.dll")]
    internal static extern int UpdateWindow(int hWnd);

    [DllImport("user32.dll")]
    internal static extern int InvalidateRect(int hWnd, tagRECT* lpRect, int bErase);

    [DllImport("user32.dll")]
    internal static extern int SendMessageW(int hWnd, uint Msg, uint wParam, int lParam);

    [DllImport("user32.dll")]
    internal static extern int SetRectEmpty(tagRECT* lprc);

    [DllImport("user32.dll")]
    internal static extern int GetWindowRect(int hWnd, tagRECT* lpRect);

    [DllImport("user32.dll")]
    internal static extern int GetParent(int hWnd);

    [DllImport("gdi32.dll")]
    internal static extern int FillRgn(int hdc, HRGN__* hrgn, HBRUSH__* hbr);

    [DllImport("gdi32.dll")]
    internal static extern HFONT__* CreateFontIndirectW(tagLOGFONTW* lplf);

    [DllImport("gdi32.dll")]
    internal static extern int GetDeviceCaps(int hdc, int index);

    [DllImport("gdi32.dll")]
    internal static extern HDC__* CreateICW(char* pszDriver, char* pszDevice, char* pszPort, _devicemodeW* pdm);

    [DllImport("gdi32.dll")]
    internal static extern void* GetStockObject(int i);

    [DllImport("kernel32.dll")]
    internal static extern int MultiByteToWideChar(uint CodePage, uint dwFlags, sbyte* lpMultiByteStr, int cbMultiByte, int lpWideCharStr, int cchWideChar);

    [DllImport("kernel32.dll")]
    internal static extern uint GetLastError();

    [DllImport("oleaut32.dll")]
    internal static extern void SysFreeString(uint bstrString);

    [DllImport("oleaut32.dll")]
    internal static extern char* SysAllocStringByteLen(sbyte* psz, uint len);

    [DllImport("oleaut32.dll")]
    internal static extern uint SysStringByteLen(char* bstr);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* memmove(void* dest, void* src, uint count);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void free(void* memblock);

    internal static AFX_MODULE_STATE* AfxGetModuleState() => Module1.AfxGetModuleState();

    internal static void* @new(uint size) => throw new NotSupportedException();
    internal static void delete(void* p, uint size) => throw new NotSupportedException();
    internal static void delete(int p, uint size) => throw new NotSupportedException();
    internal static void delete(uint p, uint size) => throw new NotSupportedException();
    internal static void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl) => throw new NotSupportedException();
    internal static void DDX_Check(CDataExchange* pDX, int nIDC, int* value) => throw new NotSupportedException();
    internal static void DDX_Text(CDataExchange* pDX, int nIDC, double* value) => throw new NotSupportedException();
    internal static void DDX_Text(CDataExchange* pDX, int nIDC, ATL.FileNameString* value) => throw new NotSupportedException();
    internal static void DDV_MinMaxDouble(CDataExchange* pDX, double* value, double minVal, double maxVal) => throw new NotSupportedException();
}

internal unsafe partial class Module1
{
    private static AFX_MODULE_STATE* s_pModuleState;

    /// <summary>
    /// A zeroed module state: no application object (offset 4) and no resource instance
    /// (offset 12).
    /// </summary>
    internal static AFX_MODULE_STATE* AfxGetModuleState()
    {
        // Made on the first call and returned unchanged by every later one, so all callers share
        // one block that nothing here ever fills; MFC instead returns the state of the running
        // module, with its application object and resource handle set.
        if (s_pModuleState == null)
        {
            byte* p = (byte*)Marshal.AllocHGlobal(64);
            for (int i = 0; i < 64; i++)
                p[i] = 0;
            s_pModuleState = (AFX_MODULE_STATE*)p;
        }
        return s_pModuleState;
    }

    /// <summary>
    /// Only the small icon size (49 SM_CXSMICON, 50 SM_CYSMICON) is asked for.
    /// </summary>
    internal static int GetSystemMetrics(int nIndex)
    {
        // Windows gives 0 for an index it does not know, but this stub throws
        // NotSupportedException for every index except the two small-icon ones.
        switch (nIndex)
        {
            case 49:
                return SystemInformation.SmallIconSize.Width;
            case 50:
                return SystemInformation.SmallIconSize.Height;
        }
        throw new NotSupportedException();
    }

    internal static int MulDiv(int nNumber, int nNumerator, int nDenominator)
    {
        if (nDenominator == 0)
            return -1;
        // The product is formed in 64 bits, so it cannot overflow before the division, and the
        // quotient is rounded half away from zero: MulDiv(3, 1, 2) gives 2 and MulDiv(-3, 1, 2)
        // gives -2. Windows also returns -1 when the result overflows int, but this stub does not
        // check the quotient's range.
        return (int)Math.Round((double)((long)nNumber * nNumerator) / nDenominator, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Type 0 gives a white bitmap (HBITMAP), type 1 a transparent icon (HICON), of cx by cy.
    /// </summary>
    internal static void* LoadImageW(int hInst, ushort name, uint type, int cx, int cy, uint fuLoad)
    {
        // Windows loads the resource that hInst and name point at and gives null when it is
        // missing. Here hInst, name and fuLoad are ignored, and every call makes a new image. Any
        // type other than 1 gives a bitmap. A zero cx or cy makes the Bitmap constructor throw,
        // where Windows would fall back to a size of its own.
        using (Bitmap bmp = new Bitmap(cx, cy))
        {
            if (type == 1)
                return (void*)bmp.GetHicon();
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(Color.White);
            return (void*)bmp.GetHbitmap(Color.White);
        }
    }

    internal static void* LoadImageW(HINSTANCE__* hInst, char* name, uint type, int cx, int cy, uint fuLoad) => LoadImageW((int)hInst, (ushort)name, type, cx, cy, fuLoad);

    private static readonly bool s_bMono = Type.GetType("Mono.Runtime") != null;

    [DllImport("gdiplus.dll")]
    private static extern int GdipDisposeImage(void* image);

    [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
    private static extern int GdiDeleteObject(void* ho);

    [DllImport("user32.dll", EntryPoint = "DestroyIcon")]
    private static extern int UserDestroyIcon(HICON__* hIcon);

    /// <summary>
    /// Under Mono the bitmap and icon handles are GDI+ images, released as such.
    /// </summary>
    internal static int DeleteObject(void* ho)
    {
        // Under Mono, only an image handle can be released this way, unlike the Win32
        // DeleteObject, which also takes pens, brushes, fonts and regions. A GDI+ status of 0 (Ok)
        // is returned as 1 and any other status as 0, matching the Win32 nonzero-on-success
        // result.
        return s_bMono ? (GdipDisposeImage(ho) == 0 ? 1 : 0) : GdiDeleteObject(ho);
    }

    internal static int DestroyIcon(HICON__* hIcon)
    {
        return s_bMono ? (GdipDisposeImage(hIcon) == 0 ? 1 : 0) : UserDestroyIcon(hIcon);
    }

    [DllImport("user32.dll")]
    internal static extern int SendMessageW(WindowHandle* hWnd, uint Msg, uint wParam, int lParam);

    [DllImport("user32.dll")]
    internal static extern WindowHandle* GetFocus();

    [DllImport("user32.dll")]
    internal static extern WindowHandle* GetParent(WindowHandle* hWnd);

    [DllImport("user32.dll")]
    internal static extern int IsWindowVisible(WindowHandle* hWnd);

    [DllImport("user32.dll")]
    internal static extern int InvalidateRect(WindowHandle* hWnd, tagRECT* lpRect, int bErase);

    [DllImport("user32.dll")]
    internal static extern int UpdateWindow(WindowHandle* hWnd);

    [DllImport("user32.dll")]
    internal static extern int GetWindowLongW(WindowHandle* hWnd, int nIndex);

    [DllImport("user32.dll")]
    internal static extern uint SetTimer(WindowHandle* hWnd, uint nIDEvent, uint uElapse, void* lpTimerFunc);

    [DllImport("user32.dll")]
    internal static extern HMENU__* LoadMenuW(HINSTANCE__* hInstance, char* lpMenuName);

    [DllImport("user32.dll")]
    internal static extern HBITMAP__* LoadBitmapW(HINSTANCE__* hInstance, char* lpBitmapName);

    [DllImport("kernel32.dll")]
    internal static extern uint GetLastError();

    [DllImport("kernel32.dll")]
    internal static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    [DllImport("kernel32.dll")]
    internal static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    [DllImport("kernel32.dll")]
    internal static extern int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* lpCriticalSection, uint dwSpinCount, uint Flags);

    [DllImport("kernel32.dll")]
    internal static extern int WideCharToMultiByte(uint CodePage, uint dwFlags, char* lpWideCharStr, int cchWideChar, sbyte* lpMultiByteStr, int cbMultiByte, sbyte* lpDefaultChar, int* lpUsedDefaultChar);

    [DllImport("advapi32.dll")]
    internal static extern int RegCloseKey(uint hKey);

    [DllImport("oleaut32.dll")]
    internal static extern char* SysAllocString(char* psz);

    [DllImport("oleaut32.dll")]
    internal static extern int SafeArrayDestroy(uint psa);

    [DllImport("oleaut32.dll")]
    internal static extern int SafeArrayUnaccessData(uint psa);

    [DllImport("oleaut32.dll")]
    internal static extern int VariantClear(tagVARIANT* pvarg);

    [DllImport("gdiplus.dll")]
    internal static extern void GdipFree(void* ptr);

    [DllImport("gdiplus.dll")]
    internal static extern void GdiplusShutdown(uint token);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* malloc(uint size);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* calloc(uint num, uint size);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* _recalloc(void* memblock, uint num, uint size);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void free(void* memblock);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void _invoke_watson(ushort* expression, ushort* function, ushort* file, uint line, uint pReserved);

    internal const double PRECISION = 1e-9;
    internal static int splashScreenEnabled;
    internal static CSplashWnd* splashWindow;
    internal static int* DefaultPaneDrawState;

    // CRT and C++ runtime helpers
    internal static void* @new(uint size) => throw new NotSupportedException();
    internal static void delete(void* p, uint size) => throw new NotSupportedException();
    internal static void OperatorDelete(void* p) => throw new NotSupportedException();
    internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> pDtor, void* pThis) => throw new NotSupportedException();
    internal static void _com_issue_error(int hr) => throw new NotSupportedException();
    internal static void ThrowBadAlloc() => throw new NotSupportedException();
    internal static void* AllocateLargeBlock(uint size) => throw new NotSupportedException();

    // MFC
    internal static HINSTANCE__* AfxFindResourceHandle(char* lpszName, char* lpszType) => throw new NotSupportedException();
    internal static void AfxThrowArchiveException(int cause, char* lpszArchiveName) => throw new NotSupportedException();
    internal static void AfxThrowInvalidArgException() => throw new NotSupportedException();
    internal static void AfxThrowMemoryException() => throw new NotSupportedException();
    internal static void AfxThrowOleException(int sc) => throw new NotSupportedException();
    internal static void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl) => throw new NotSupportedException();
    internal static void DDX_Text(CDataExchange* pDX, int nIDC, ATL.FileNameString* value) => throw new NotSupportedException();
    internal static int IsKindOf(CObject* pObject, CRuntimeClass* pClass) => throw new NotSupportedException();
    internal static CWnd* WindowFromHandle(void* hWnd) => throw new NotSupportedException();
    internal static CWnd* WindowFromHandle(uint hWnd) => throw new NotSupportedException();
    internal static int DefaultWindowProc(CWnd* pWnd) => throw new NotSupportedException();
    internal static int WndEnableWindow(CWnd* pWnd, int bEnable) => throw new NotSupportedException();
    internal static int WndShowWindow(CWnd* pWnd, int nCmdShow) => throw new NotSupportedException();
    internal static int WndUpdateData(CWnd* pWnd, int bSaveAndValidate) => throw new NotSupportedException();
    internal static void WndCenterWindow(CWnd* pWnd, CWnd* pAlternateOwner) => throw new NotSupportedException();
    internal static int WndAccHitTest(CWnd* pWnd, int xLeft, int yTop, tagVARIANT* pvarChild) => throw new NotSupportedException();
    internal static int WndAccLocation(CWnd* pWnd, tagVARIANT varChild, int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight) => throw new NotSupportedException();
    internal static int WndGetAccName(CWnd* pWnd, tagVARIANT varChild, char** pszName) => throw new NotSupportedException();
    internal static int WndGetAccChild(CWnd* pWnd, tagVARIANT varChild, IDispatch** ppdispChild) => throw new NotSupportedException();
    internal static int WndGetAccChildCount(CWnd* pWnd) => throw new NotSupportedException();
    internal static void SetWindowFocus(CWnd* pWnd) => throw new NotSupportedException();
    internal static int MenuAttach(CMenu* pMenu, HMENU__* hMenu) => throw new NotSupportedException();
    internal static int AttachGdiHandle(CGdiObject* pObject, void* hObject) => throw new NotSupportedException();
    internal static CGdiObject* GdiObjectFromHandle(int hObject) => throw new NotSupportedException();
    internal static int AttachDeviceHandle(CDC* pDC, HDC__* hDC) => throw new NotSupportedException();
    internal static CImageList* ImageListFromHandle(int hImageList) => throw new NotSupportedException();
    internal static uint ArchiveRead(CArchive* ar, void* lpBuf, uint nMax) => throw new NotSupportedException();
    internal static void ArchiveWrite(CArchive* ar, void* lpBuf, uint nMax) => throw new NotSupportedException();
    internal static void FreeDataChain(CPlex* pPlex) => throw new NotSupportedException();
    internal static void DoWaitCursor(int nCode) => throw new NotSupportedException();
    internal static void OnDockablePaneSetFocus(CDockablePane* pPane, CWnd* pOldWnd) => throw new NotSupportedException();
    internal static void UpdateDialogBarCmdUI(CDialogBar* pBar, CFrameWnd* pTarget, int bDisableIfNoHndler) => throw new NotSupportedException();
    internal static int ShowQuickCustomizePane(CFrameImpl* pFrameImpl, CMFCPopupMenu* pMenuPane, uint uiToolbarID) => throw new NotSupportedException();
    internal static void UpdateMdiTabbedBarsIcons(CMDIFrameWndEx* pFrame) => throw new NotSupportedException();
    internal static int WindowsManagerDialogBaseInit(CMFCWindowsManagerDialog* pDialog) => throw new NotSupportedException();
    internal static void WindowsManagerDialogBaseDestroy(CMFCWindowsManagerDialog* pDialog) => throw new NotSupportedException();
    internal static void MultiDocTemplateDestroy(CMultiDocTemplate* pTemplate) => throw new NotSupportedException();
    internal static uint GetTreeItemData(CTreeCtrl* pTree, _TREEITEM* hItem) => throw new NotSupportedException();
    internal static void ImageUpdateBitmapInfo(ATL.CImage* pImage, ATL.CImage.DIBOrientation eOrientation) => throw new NotSupportedException();
    internal static CRuntimeClass* GetDialogRuntimeClass() => throw new NotSupportedException();
    internal static CRuntimeClass* GetDialogBarRuntimeClass() => throw new NotSupportedException();
    internal static CRuntimeClass* FormViewGetThisClass() => throw new NotSupportedException();
    internal static CRuntimeClass* ViewGetThisClass() => throw new NotSupportedException();
    internal static CRuntimeClass* MdiFrameWndExGetThisClass() => throw new NotSupportedException();

    // ATL and the native C++ Standard Library
    internal static int CompareFileName(ATL.FileNameString* pString, char* psz) => throw new NotSupportedException();
    internal static char* GetFileNameChars(ATL.FileNameStringRef* pString) => throw new NotSupportedException();
    internal static void DestroyFileNameString(ATL.FileNameString* pString) => throw new NotSupportedException();
    internal static void DeleteCharArray(uint psz) => throw new NotSupportedException();
    internal static void ReleaseBstrReference(uint pData) => throw new NotSupportedException();
    internal static void EraseFileTree(NativeInterop.FileTreeBase* pTree, NativeInterop.FileTreeAllocator* pAl) => throw new NotSupportedException();
    internal static void EraseMapTree(NativeInterop.MapNodeBase* pTree, NativeInterop.MapAllocator* pAl) => throw new NotSupportedException();
    internal static void EraseSetTree(NativeInterop.SetList* pTree, NativeInterop.SetAllocator* pAl) => throw new NotSupportedException();
    internal static void InitFileTreeHead(NativeInterop.FileVector* pTree) => throw new NotSupportedException();
    internal static void InitPairMapHead(NativeInterop.PairMap* pTree) => throw new NotSupportedException();
    internal static void InitPairSetHead(NativeInterop.PairSet* pTree) => throw new NotSupportedException();
    internal static void NodeAllocatorFreeNode(NativeInterop.NodeAllocator* pAl, NativeInterop.TreeNode* pNode) => throw new NotSupportedException();
    internal static void TidyIntVector(NativeInterop.IntVector* pVector) => throw new NotSupportedException();
    internal static int* AppendIntInPlace(NativeInterop.CopyableHandle* pVector, int* value) => throw new NotSupportedException();
    internal static int* AppendIntWithGrowth(NativeInterop.CopyableHandle* pVector, int where, int* value) => throw new NotSupportedException();
    internal static uint GetMaxIntCount(NativeInterop.CopyableHandle* pVector) => throw new NotSupportedException();

    // the application's own native code
    internal static void FillFileView(CFileView* pView) => throw new NotSupportedException();
    internal static void LoadFolderItems(CFileView* pView, _TREEITEM* hFolder) => throw new NotSupportedException();
    internal static CNotesView* NotesViewConstruct(CNotesView* pView) => throw new NotSupportedException();
    internal static CScriptView* ScriptViewConstruct(CScriptView* pView) => throw new NotSupportedException();
    internal static CRuntimeClass* ScriptViewBaseGetThisClass() => throw new NotSupportedException();
    internal static void HideSplashScreen(CSplashWnd* pSplash) => throw new NotSupportedException();
    internal static AFX_MSGMAP* GetSettingsThisMessageMap() => throw new NotSupportedException();
    internal static AFX_MSGMAP* GetFileViewThisMessageMap() => throw new NotSupportedException();
    internal static AFX_MSGMAP* GetFindDialogThisMessageMap() => throw new NotSupportedException();
    internal static AFX_MSGMAP* MainFrameGetThisMessageMap() => throw new NotSupportedException();
    internal static AFX_MSGMAP* NotesViewGetThisMessageMap() => throw new NotSupportedException();
    internal static AFX_MSGMAP* PictureViewGetThisMessageMap() => throw new NotSupportedException();
    internal static AFX_MSGMAP* ScriptViewGetThisMessageMap() => throw new NotSupportedException();
    internal static AFX_MSGMAP* SplashWndGetThisMessageMap() => throw new NotSupportedException();

    // short-named helpers: CSrtApp and CWinAppEx members, tree internals of set<pair<CString,CString>>
    internal static CSrtApp* ewd(CSrtApp* pApp) => throw new NotSupportedException();
    internal static AFX_MSGMAP* ewc() => throw new NotSupportedException();
    internal static CRuntimeClass* ggx() => throw new NotSupportedException();
    internal static void ggy(CWinAppEx* pApp) => throw new NotSupportedException();
    internal static void ggf(CDocManager* pManager) => throw new NotSupportedException();
    internal static int gge(CWinAppEx* pApp) => throw new NotSupportedException();
    internal static int gfx(CWinThread* pThread, tagMSG* pMsg) => throw new NotSupportedException();
    internal static int gfr(CWinApp* pApp) => throw new NotSupportedException();
    internal static void fqh() => throw new NotSupportedException();
    internal static void fac(NativeInterop.ni* pTree, NativeInterop.nl* pAl) => throw new NotSupportedException();
    internal static void fap(NativeInterop.mx* pTree) => throw new NotSupportedException();
    internal static void far(NativeInterop.nl* pAl, NativeInterop.nh* pNode) => throw new NotSupportedException();
}
