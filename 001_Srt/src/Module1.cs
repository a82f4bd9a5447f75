/*
 * Collects small native-interop helpers that work directly on raw object memory through fixed byte
 * offsets. There are four kinds: window and GDI wrappers that read a stored handle and pass it to
 * a Win32 or MFC call, and dialog data-exchange routines that bind control IDs to fields. The rest
 * are container internals for tree-based sets and maps and growable int arrays, plus BSTR and
 * string-conversion lifetime code. The container helpers are used in pairs: a Construct or Create
 * routine builds a self-linked head node, and an Erase or Destroy routine frees every node and
 * then the head.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualC.StlClr;

internal partial class Module1
{
    internal static unsafe tagPOINT* AllocatePointArray(NativeInterop.PointBuffer* allocator, uint _Count)
    {
        // 536870911 is the largest count whose byte size (count times 8) still fits in 32 bits, so
        // larger counts fail before the shift can wrap.
        if (_Count > 536870911U)
            ThrowBadAlloc();
        uint byteCount = _Count << 3;
        void* block;
        // A zero count yields null with no allocation; blocks of 4096 bytes or more take the
        // separate large-block path, and smaller ones go to the plain allocator.
        if (byteCount == 0U)
            block = (void*)null;
        else if (byteCount >= 4096U)
            block = AllocateLargeBlock(byteCount);
        else
            block = (void*)NativeMethods.@new(byteCount);
        return (tagPOINT*)block;
    }

    internal static unsafe int* AllocateIntArray(NativeInterop.IntBuffer* allocator, uint _Count)
    {
        // Same scheme as AllocatePointArray with 4-byte elements: 1073741823 is the largest count
        // whose byte size (count times 4) fits in 32 bits.
        if (_Count > 1073741823U)
            ThrowBadAlloc();
        uint byteCount = _Count << 2;
        void* block;
        if (byteCount == 0U)
            block = (void*)null;
        else if (byteCount >= 4096U)
            block = AllocateLargeBlock(byteCount);
        else
            block = (void*)NativeMethods.@new(byteCount);
        return (int*)block;
    }

    /// <summary>
    /// All of these mouse handlers ignore their arguments and only forward the current message to
    /// the default window procedure.
    /// </summary>
    internal static unsafe int ForwardMouseActivate(CWnd* self, CWnd* pWnd, uint nHitTest, uint message) => DefaultWindowProc(self);

    internal static unsafe void OnLButtonDownDefault(CWnd* self, uint nFlags, CPoint point) => DefaultWindowProc(self);

    internal static unsafe void OnLButtonUpDefault(CWnd* self, uint nFlags, CPoint point) => DefaultWindowProc(self);

    internal static unsafe void OnMouseMoveDefault(CWnd* self, uint nFlags, CPoint point) => DefaultWindowProc(self);

    internal static unsafe void OnRButtonDownDefault(CWnd* self, uint nFlags, CPoint point) => DefaultWindowProc(self);

    internal static unsafe void OnRButtonUpDefault(CWnd* self, uint nFlags, CPoint point) => DefaultWindowProc(self);

    /// <summary>
    /// The native window handle sits at offset 32 of the window object, and every window helper
    /// here reads it from there.
    /// </summary>
    internal static unsafe void RefreshWindow(CWnd* self) => NativeMethods.UpdateWindow(*(int*)((IntPtr)(void*)self + 32));

    internal static unsafe void InvalidateWindowRect(CWnd* self, int bErase) => NativeMethods.InvalidateRect(*(int*)((IntPtr)(void*)self + 32), (tagRECT*)null, bErase);

    internal static unsafe int FillRegionWithBrush(CDC* self, CRgn* pRgn, CBrush* pBrush)
    {
        // A null wrapper pointer becomes a null handle. Otherwise the handle stored at offset 4 of
        // the brush or region object is used.
        void* brushHandle;
        if ((IntPtr)pBrush == IntPtr.Zero)
            brushHandle = (void*)null;
        else
            brushHandle = (void*)*(int*)((IntPtr)(void*)pBrush + 4);
        void* regionHandle;
        if ((IntPtr)pRgn == IntPtr.Zero)
            regionHandle = (void*)null;
        else
            regionHandle = (void*)*(int*)((IntPtr)(void*)pRgn + 4);
        // Here the device-context handle is read from offset 4 of the CDC, while
        // GetDeviceCapability reads offset 8.
        return NativeMethods.FillRgn(*(int*)((IntPtr)(void*)self + 4), (HRGN__*)regionHandle, (HBRUSH__*)brushHandle);
    }

    internal static unsafe int AttachFontFromLogFont(CFont* self, tagLOGFONTW* lpLogFont) => AttachGdiHandle((CGdiObject*)self, (void*)NativeMethods.CreateFontIndirectW(lpLogFont));

    internal static unsafe int GetDeviceCapability(CDC* self, int nIndex) => NativeMethods.GetDeviceCaps(*(int*)((IntPtr)(void*)self + 8), nIndex);

    internal static unsafe int AttachDeviceContext(
      CDC* self,
      char* lpszDriverName,
      char* lpszDeviceName,
      char* lpszOutput,
      void* lpInitData)
    {
        return AttachDeviceHandle(self, NativeMethods.CreateICW(lpszDriverName, lpszDeviceName, lpszOutput, (_devicemodeW*)lpInitData));
    }

    internal static unsafe int LoadStockObject(CGdiObject* self, int nIndex)
    {
        // The returned handle is written to offset 4 even when it is null, so a failed lookup
        // clears any earlier handle. The 1 or 0 result tells the two cases apart.
        void* handle = NativeMethods.GetStockObject(nIndex);
        *(int*)((IntPtr)(void*)self + 4) = (int)handle;
        int result;
        if (handle == null)
            result = 0;
        else
            result = 1;
        return result;
    }

    internal static unsafe CRuntimeClass* GetDefaultRuntimeClass() => GetDialogRuntimeClass();

    internal static unsafe void ExchangeSettingsData(CEditAutocompleteSettDlg* self, CDataExchange* pDX)
    {
        // Control 1078 is bound both as a control object at offset 240 and as a check value at
        // offset 168. Each double below is exchanged first and validated right after, so a value
        // outside its range stops the exchange at that field.
        NativeMethods.DDX_Control(pDX, 1078, (CWnd*)((IntPtr)(void*)self + 240));
        NativeMethods.DDX_Check(pDX, 1078, (int*)((IntPtr)(void*)self + 168));
        CEditAutocompleteSettDlg* firstValue = (CEditAutocompleteSettDlg*)((IntPtr)(void*)self + 176);
        NativeMethods.DDX_Text(pDX, 1077, (double*)firstValue);
        // The first number must lie in 0.0001 to 100000. The three that follow share the much
        // wider range 1e-30 to 1e30.
        NativeMethods.DDV_MinMaxDouble(pDX, (double*)firstValue, 0.0001, 100000.0);
        NativeMethods.DDX_Text(pDX, 1076, (ATL.FileNameString*)((IntPtr)(void*)self + 184));
        CEditAutocompleteSettDlg* secondValue = (CEditAutocompleteSettDlg*)((IntPtr)(void*)self + 192);
        NativeMethods.DDX_Text(pDX, 1092, (double*)secondValue);
        NativeMethods.DDV_MinMaxDouble(pDX, (double*)secondValue, 1E-30, 1E+30);
        NativeMethods.DDX_Text(pDX, 1095, (ATL.FileNameString*)((IntPtr)(void*)self + 200));
        CEditAutocompleteSettDlg* thirdValue = (CEditAutocompleteSettDlg*)((IntPtr)(void*)self + 208);
        NativeMethods.DDX_Text(pDX, 1093, (double*)thirdValue);
        NativeMethods.DDV_MinMaxDouble(pDX, (double*)thirdValue, 1E-30, 1E+30);
        NativeMethods.DDX_Text(pDX, 1096, (ATL.FileNameString*)((IntPtr)(void*)self + 216));
        CEditAutocompleteSettDlg* fourthValue = (CEditAutocompleteSettDlg*)((IntPtr)(void*)self + 224);
        NativeMethods.DDX_Text(pDX, 1094, (double*)fourthValue);
        NativeMethods.DDV_MinMaxDouble(pDX, (double*)fourthValue, 1E-30, 1E+30);
        NativeMethods.DDX_Text(pDX, 1097, (ATL.FileNameString*)((IntPtr)(void*)self + 232));
        NativeMethods.DDX_Control(pDX, 1025, (CWnd*)((IntPtr)(void*)self + 368));
        NativeMethods.DDX_Check(pDX, 1025, (int*)((IntPtr)(void*)self + 236));
    }

    internal static unsafe AFX_MSGMAP* GetSettingsMessageMap(CEditAutocompleteSettDlg* self) => GetSettingsThisMessageMap();

    internal static unsafe void ClearPrimaryCheck(CEditAutocompleteSettDlg* self)
    {
        // The handle at offset 400 gets its second message only when the first returns nonzero, so
        // an already-cleared control is left untouched.
        if (NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 400), 240U, 0U, 0) == 0)
            return;
        NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 400), 241U, 0U, 0);
    }

    internal static unsafe void ClearSecondaryCheck(CEditAutocompleteSettDlg* self)
    {
        // Same pattern as ClearPrimaryCheck, applied to the handle at offset 272.
        if (NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 272), 240U, 0U, 0) == 0)
            return;
        NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 272), 241U, 0U, 0);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsFileItemLess(CFileView.FileItem* self, CFileView.FileItem* other)
    {
        // Items are ordered first by the int at offset 0 and then by the name at offset 4. For
        // example, keys 1 and 2 give true without any name comparison.
        int leftKey = *(int*)self;
        int rightKey = *(int*)other;
        if (leftKey != rightKey)
            return leftKey < rightKey;
        // With equal keys, the name comparison result is viewed as unsigned and shifted right 31
        // bits, which keeps only the sign bit. The item is therefore less exactly when the
        // comparison is negative.
        return ((uint)CompareFileName((ATL.FileNameString*)((IntPtr)(void*)self + 4), GetFileNameChars((ATL.FileNameStringRef*)((IntPtr)(void*)other + 4))) >> 31) != 0;
    }

    internal static unsafe void SetResourceInstance(CUseResources* self)
    {
        // Copies the first field of self into offset 12 of the module state.
        int instanceHandle = *(int*)self;
        *(int*)((IntPtr)NativeMethods.AfxGetModuleState() + 12) = instanceHandle;
    }

    internal static unsafe AFX_MSGMAP* GetFileViewMessageMap(CFileView* self) => GetFileViewThisMessageMap();

    internal static unsafe void DeleteChildItems(CFileView* self, _TREEITEM* hFolder)
    {
        // The tree control handle is at offset 3216. The loop asks again relative to hFolder after
        // every deletion instead of stepping through siblings, so it never holds a handle to an
        // item it has already deleted. It stops when the query returns null.
        _TREEITEM* child = (_TREEITEM*)NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 3216), 4362U, 4U, (int)hFolder);
        if (child == null)
            return;
        do
        {
            NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 3216), 4353U, 0U, (int)child);
            child = (_TREEITEM*)NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 3216), 4362U, 4U, (int)hFolder);
        }
        while (child != null);
    }

    internal static unsafe void DestroyFileContainer(NativeInterop.FileVectorBase* self) => DestroyVectorStorage((NativeInterop.FileVector*)self);

    internal static unsafe void ReleaseFileName(CFileView.FileItem* self) => DestroyFileNameString((ATL.FileNameString*)((IntPtr)(void*)self + 4));

    internal static unsafe void OnPaneReplaced(CFileView* self, CWnd* pOldWnd)
    {
        // The base pane focus handling runs first, and then focus moves to the tree control
        // embedded at offset 3184.
        OnDockablePaneSetFocus((CDockablePane*)self, pOldWnd);
        SetWindowFocus((CWnd*)((IntPtr)(void*)self + 3184));
    }

    internal static unsafe void SelectFolderItem(CFileView* self)
    {
        // With no item returned, the whole view is filled from scratch. Otherwise the folder is
        // loaded and the second message is sent only when the item data of that first item equals
        // 1.
        _TREEITEM* root = (_TREEITEM*)NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 3216), 4362U, 0U, 0);
        if (root == null)
        {
            FillFileView(self);
        }
        else
        {
            if (GetTreeItemData((CTreeCtrl*)((IntPtr)(void*)self + 3184), root) != 1U)
                return;
            LoadFolderItems(self, root);
            NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 3216), 4354U, 2U, (int)root);
        }
    }

    internal static unsafe void DestroyVectorStorage(NativeInterop.FileVector* self)
    {
        // Every tree node is erased first. Only then is the 8-byte block whose pointer sits at
        // offset 0 released, because the erase still uses the container.
        EraseFileTree((NativeInterop.FileTreeBase*)self, (NativeInterop.FileTreeAllocator*)self);
        NativeMethods.delete(*(int*)self, 8U);
    }

    internal static unsafe SrtFltFile* GetSrtRecordAt(NativeInterop.SrtRecordVector* self, uint _Pos)
    {
        // The range is [offset 4, offset 8) with 51-byte records. For example, first 1000 and last
        // 1102 give 2 records, and position 1 returns 1051. A position at or past the count calls
        // the Watson handler before any address is formed.
        int first = *(int*)((IntPtr)(void*)self + 4);
        if (_Pos >= (uint)((*(int*)((IntPtr)(void*)self + 8) - first) / 51))
            _invoke_watson((ushort*)null, (ushort*)null, (ushort*)null, 0U, 0U);
        return (SrtFltFile*)(_Pos * 51U + first);
    }

    internal static unsafe ATL.FileNameString* GetIntSlotAt(NativeInterop.IntVector* self, uint _Pos)
    {
        int first = *(int*)((IntPtr)(void*)self + 4);
        // Same bounds check with 4-byte slots: the count is the byte span shifted right by 2.
        if (_Pos >= (uint)(*(int*)((IntPtr)(void*)self + 8) - first >> 2))
            _invoke_watson((ushort*)null, (ushort*)null, (ushort*)null, 0U, 0U);
        return (ATL.FileNameString*)(_Pos * 4U + first);
    }

    internal static unsafe void DestroyIntVector(NativeInterop.IntVector* self)
    {
        // The storage is tidied first. Then the proxy pointer at offset 0 is cleared before its
        // 8-byte block is deleted, so self no longer refers to freed memory.
        TidyIntVector(self);
        NativeInterop._Container_proxy* proxy = *(NativeInterop._Container_proxy**)self;
        *(int*)self = 0;
        NativeMethods.delete((void*)proxy, 8U);
    }

    internal static unsafe NativeInterop.FileVector* ConstructFileVector(NativeInterop.FileVector* self, NativeInterop.VectorConstructTag* _Parg)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)(void*)self + 4) = 0;
        *(int*)((IntPtr)(void*)self + 8) = 0;
        InitFileTreeHead(self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsKeyBelowNode(NativeInterop.FileVector* self, NativeInterop.FileTreeNode* _Bound, CFileView.FileItem* _Keyval) => *((sbyte*)_Bound + 13) == (sbyte)0 && !IsFileItemLess(_Keyval, (CFileView.FileItem*)((IntPtr)(void*)_Bound + 16));

    internal static unsafe void EraseSubtree(NativeInterop.FileTreeBase* self, NativeInterop.FileTreeAllocator* _Al, NativeInterop.FileTreeNode* _Rootnode)
    {
        // A nonzero byte at offset 13 marks the sentinel head, so reaching it ends the recursion.
        // Each pass erases the subtree at offset 8 recursively and then moves to the link at
        // offset 0 before freeing the current node. Recursion is needed for only one side, which
        // limits stack depth to that side's depth.
        if (*((sbyte*)_Rootnode + 13) != (sbyte)0)
            return;
        do
        {
            EraseSubtree(self, _Al, *(NativeInterop.FileTreeNode**)((IntPtr)(void*)_Rootnode + 8));
            NativeInterop.FileTreeNode* node = _Rootnode;
            _Rootnode = *(NativeInterop.FileTreeNode**)_Rootnode;
            DestroyTreeNode(_Al, node);
        }
        while (*((sbyte*)_Rootnode + 13) == (sbyte)0);
    }

    internal static unsafe void ReleaseTreeHead(NativeInterop.FileTreeHead* self) => FreeTreeBuffer((NativeInterop.FileTreeBuffer*)self);

    internal static unsafe void DestroyTreeNode(NativeInterop.FileTreeAllocator* _Al, NativeInterop.FileTreeNode* _Ptr)
    {
        // The node's FileItem starts at offset 16, and its name is 4 bytes into it. The name is
        // destroyed before the 32-byte node is freed.
        DestroyFileNameString((ATL.FileNameString*)((IntPtr)(void*)_Ptr + 16 + 4));
        NativeMethods.delete((void*)_Ptr, 32U);
    }

    internal static unsafe NativeInterop.FileTreeNode* CreateTreeHead(NativeInterop.FileTreeAllocator* _Al)
    {
        // The head's three links all point at itself, and both flag bytes are set to 1. The byte
        // at offset 13 is what the erase and bound helpers test to recognise the sentinel, so an
        // empty tree is just this self-linked node.
        NativeInterop.FileTreeNode* head = AllocateTreeNodes(_Al, 1U);
        *(int*)head = (int)head;
        *(int*)((IntPtr)(void*)head + 4) = (int)head;
        *(int*)((IntPtr)(void*)head + 8) = (int)head;
        *((sbyte*)head + 12) = (sbyte)1;
        *((sbyte*)head + 13) = (sbyte)1;
        return head;
    }

    internal static unsafe void FreeTreeBuffer(NativeInterop.FileTreeBuffer* self)
    {
        // A null pointer at offset 4 means there is nothing to free, which makes the call safe to
        // repeat on an empty holder.
        uint buffer = (uint)*(int*)((IntPtr)(void*)self + 4);
        if (buffer == 0U)
            return;
        NativeMethods.delete(buffer, 32U);
    }

    internal static unsafe uint GetMaxFileCount(NativeInterop.FileVector* self) => 134217727;

    internal static unsafe NativeInterop.FileTreeNode* AllocateTreeNodes(NativeInterop.FileTreeAllocator* allocator, uint _Count)
    {
        // 134217727 is the largest count whose byte size (count times 32) fits in 32 bits.
        // GetMaxFileCount returns the same limit.
        if (_Count > 134217727U)
            ThrowBadAlloc();
        uint byteCount = _Count * 32U;
        void* block;
        if (byteCount == 0U)
            block = (void*)null;
        else if (byteCount >= 4096U)
            block = AllocateLargeBlock(byteCount);
        else
            block = (void*)NativeMethods.@new(byteCount);
        return (NativeInterop.FileTreeNode*)block;
    }

    internal static unsafe void HandlePaneEvent(CDockablePane* self, uint eventId)
    {
    }

    internal static unsafe uint GetPaneFlags(CDockablePane* self) => (uint)*(int*)((IntPtr)(void*)self + 808);

    internal static unsafe int GetPaneDrawState(CDockablePane* self) => *DefaultPaneDrawState;

    internal static unsafe int GetPaneOffset(CDockablePane* self) => *(int*)((IntPtr)(void*)self + 736);

    internal static unsafe int IsPaneAllowed(CDockablePane* self) => 1;

    internal static unsafe int IsPaneEnabled(CDockablePane* self) => 1;

    internal static unsafe void ClearTabAreaRects(CDockablePane* self, CRect* rectTabAreaTop, CRect* rectTabAreaBottom)
    {
        NativeMethods.SetRectEmpty((tagRECT*)rectTabAreaTop);
        NativeMethods.SetRectEmpty((tagRECT*)rectTabAreaBottom);
    }

    internal static unsafe void OnPaneChanged(CPane* self, int value)
    {
    }

    internal static unsafe void OnPaneRefresh(CPane* self, int* value)
    {
    }

    internal static unsafe void OnPaneShutdown(CDockablePane* self)
    {
    }

    internal static unsafe int ShouldShowPaneMenu(CPane* self, int nMenuResult) => 1;

    internal static unsafe int ShouldPopulateMenu(CPane* self, CMenu* menu) => 1;

    internal static unsafe CSize* GetEmptyPaneSize(CPane* self, CSize* result, int bVertDock)
    {
        *(int*)result = 0;
        *(int*)((IntPtr)(void*)result + 4) = 0;
        return result;
    }

    internal static unsafe int GetExclusiveState(CPane* self) => *(int*)((IntPtr)(void*)self + 376);

    internal static unsafe void SetExclusiveState(CPane* self, int bExclusive) => *(int*)((IntPtr)(void*)self + 376) = bExclusive;

    internal static unsafe int IsPaneFloatable(CPane* self) => 1;

    internal static unsafe int IsNotExclusive(CPane* self) => *(int*)((IntPtr)(void*)self + 376) != 0 ? 0 : 1;

    internal static unsafe int GetNoneIndex(CPane* self) => -1;

    internal static unsafe int GetPaneIndex(CPane* self) => *(int*)((IntPtr)(void*)self + 372);

    internal static unsafe void OnPaneStateChanged(CBasePane* self, int state)
    {
    }

    internal static unsafe int IsDockingSuppressed(CDockablePane* self) => 0;

    internal static unsafe int IsBasePaneDockable(CBasePane* self) => 1;

    internal static unsafe void OnMiniFrameAttached(CBasePane* self, CPaneFrameWnd* pMiniFrame)
    {
    }

    internal static unsafe CSize* GetEmptyBaseSize(CBasePane* self, CSize* result, int nLength, int bVert)
    {
        *(int*)result = 0;
        *(int*)((IntPtr)(void*)result + 4) = 0;
        return result;
    }

    internal static unsafe void OnDividerAttached(CBasePane* self, CPaneDivider* divider)
    {
    }

    internal static unsafe void OnBasePaneUpdate(CBasePane* self)
    {
    }

    internal static unsafe void SetDockAlignment(CBasePane* self, uint dwAlignment) => *(int*)((IntPtr)(void*)self + 152) = (int)dwAlignment;

    internal static unsafe void SetDockStyle(CBasePane* self, uint dwNewStyle) => *(int*)((IntPtr)(void*)self + 160) = (int)dwNewStyle;

    internal static unsafe void SetPaneStyle(CBasePane* self, uint dwNewStyle) => *(int*)((IntPtr)(void*)self + 156) = (int)dwNewStyle;

    /// <summary>
    /// -61441 is 0xFFFF0FFF, so the assignment clears bits 12 to 15 of the style at offset 156 and
    /// then ORs in dwAlignment. For example, style 0x1234 with alignment 0x2000 becomes 0x2234. Set
    /// bits in dwAlignment outside that mask are ORed in as well.
    /// </summary>
    internal static unsafe void SetPaneAlignmentBits(CBasePane* self, uint dwAlignment) => *(int*)((IntPtr)(void*)self + 156) = *(int*)((IntPtr)(void*)self + 156) & -61441 | (int)dwAlignment;

    internal static unsafe int GetPaneBorderWidth(CDockablePane* self) => *(int*)((IntPtr)(void*)self + 760);

    internal static unsafe int IsPaneResizable(CBasePane* self) => 1;

    /// <summary>
    /// These return the masked bit itself (4 or 8) rather than 1, so callers should test for
    /// nonzero.
    /// </summary>
    internal static unsafe int HasDockStyleBitFour(CBasePane* self) => *(int*)((IntPtr)(void*)self + 160) & 4;

    internal static unsafe int HasDockStyleBitEight(CBasePane* self) => *(int*)((IntPtr)(void*)self + 160) & 8;

    internal static unsafe uint GetDockStyle(CBasePane* self) => (uint)*(int*)((IntPtr)(void*)self + 160);

    internal static unsafe uint GetPaneStyle(CBasePane* self) => (uint)*(int*)((IntPtr)(void*)self + 156);

    internal static unsafe HICON__* GetPaneIcon(CBasePane* self, int bBigIcon) => (HICON__*)NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 32), 127U, (uint)bBigIcon, 0);

    internal static unsafe void SetPaneState(CBasePane* self, int bState) => *(int*)((IntPtr)(void*)self + 136) = bState;

    internal static unsafe int GetPaneState(CBasePane* self) => *(int*)((IntPtr)(void*)self + 136);

    internal static unsafe int GetPaneMode(CBasePane* self) => *(int*)((IntPtr)(void*)self + 132);

    internal static unsafe CDockSite* GetDockSite(CBasePane* self) => (CDockSite*)*(int*)((IntPtr)(void*)self + 184);

    internal static unsafe int CanDockPane(CDockablePane* self) => 1;

    internal static unsafe uint GetDockAlignment(CBasePane* self) => (uint)*(int*)((IntPtr)(void*)self + 152);

    internal static unsafe int IsFloatingAllowed(CDockablePane* self) => 1;

    internal static unsafe void GetWindowBounds(CWnd* self, tagRECT* lpRect) => NativeMethods.GetWindowRect(*(int*)((IntPtr)(void*)self + 32), lpRect);

    internal static unsafe CWinApp* AfxGetApp() => (CWinApp*)*(int*)((IntPtr)NativeMethods.AfxGetModuleState() + 4);

    internal static unsafe CWaitCursor* BeginWaitCursor(CWaitCursor* self)
    {
        // Reads the same module-state field at offset 4 that AfxGetApp treats as the application
        // pointer, and passes it on.
        DoWaitCursor(*(int*)((IntPtr)NativeMethods.AfxGetModuleState() + 4));
        return self;
    }

    internal static unsafe CImageList* SetTreeImageList(
      CTreeCtrl* self,
      CImageList* pImageList,
      int nImageList)
    {
        void* imageListHandle;
        // A null image list maps to a null handle. The returned value is the handle the control
        // gives back, wrapped as an image list object.
        if ((IntPtr)pImageList == IntPtr.Zero)
            imageListHandle = (void*)null;
        else
            imageListHandle = (void*)*(int*)((IntPtr)(void*)pImageList + 4);
        return ImageListFromHandle(NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 32), 4361U, (uint)nImageList, (int)imageListHandle));
    }

    internal static unsafe CRuntimeClass* GetBarRuntimeClass() => GetDialogBarRuntimeClass();

    internal static unsafe void ExchangeFilterBarData(CFilterBar* self, CDataExchange* pDX)
    {
        NativeMethods.DDX_Control(pDX, 1103, (CWnd*)((IntPtr)(void*)self + 224));
        NativeMethods.DDX_Text(pDX, 1103, (ATL.FileNameString*)((IntPtr)(void*)self + 220));
        NativeMethods.DDX_Control(pDX, 1102, (CWnd*)((IntPtr)(void*)self + 352));
    }

    internal static unsafe void UpdateFilterBarState(
      CFilterBar* self,
      CFrameWnd* frame,
      int bDisableIfNoHndler)
    {
        // The frame argument is ignored. The owner frame is looked up again from the window
        // itself.
        UpdateDialogBarCmdUI((CDialogBar*)self, (CFrameWnd*)GetOwnerFrame((CWnd*)self), bDisableIfNoHndler);
    }

    internal static unsafe CWnd* GetOwnerFrame(CWnd* self)
    {
        // A nonzero owner handle at offset 92 wins. Otherwise the parent of the window handle at
        // offset 32 is wrapped.
        uint owner = (uint)*(int*)((IntPtr)(void*)self + 92);
        return owner == 0U ? WindowFromHandle((void*)NativeMethods.GetParent(*(int*)((IntPtr)(void*)self + 32))) : WindowFromHandle(owner);
    }

    internal static unsafe CRuntimeClass* GetFindDialogClass() => GetDialogRuntimeClass();

    internal static unsafe void ExchangeFindDialogData(CFindDlg* self, CDataExchange* pDX)
    {
        // Control 1023 is bound as a control at offset 168 and as text at offset 296. Control 1024
        // is a check stored at offset 300.
        NativeMethods.DDX_Control(pDX, 1023, (CWnd*)((IntPtr)(void*)self + 168));
        NativeMethods.DDX_Text(pDX, 1023, (ATL.FileNameString*)((IntPtr)(void*)self + 296));
        NativeMethods.DDX_Check(pDX, 1024, (int*)((IntPtr)(void*)self + 300));
    }

    internal static unsafe AFX_MSGMAP* GetFindDialogMessageMap(CFindDlg* self) => GetFindDialogThisMessageMap();

    internal static string StripSpecialCharacters(string str)
    {
        // Removes every occurrence of each of the seven characters. For example, "a(b)#c;{d}"
        // becomes "abcd". str must not be null, since Replace is called on it directly.
        str = str.Replace("(", "");
        str = str.Replace(")", "");
        str = str.Replace("#", "");
        str = str.Replace("|", "");
        str = str.Replace(";", "");
        str = str.Replace("{", "");
        return str.Replace("}", "");
    }

    internal static void InsertSelectedRowIndices(DataGridView Ctl, cliext.RowIndexCollection Rows)
    {
        IEnumerator enumerator = Ctl.SelectedCells.GetEnumerator();
        GenericPair<cliext.CellIterator, bool> insertResult = default(GenericPair<cliext.CellIterator, bool>);
        try
        {
            // One insert runs per selected cell, so a row with several selected cells is offered
            // several times. Whether repeats are kept is up to the container.
            while (enumerator.MoveNext())
                ((cliext.impl.CellContainer)Rows).insert(ref insertResult, ((DataGridViewCell)enumerator.Current).RowIndex);
        }
        finally
        {
            // The enumerator is disposed only if it implements IDisposable, and this happens even
            // when an insert throws.
            if (enumerator is IDisposable disposable)
                disposable.Dispose();
        }
    }

    internal static unsafe void DestroyPairSetBase(NativeInterop.PairSetBase* self) => DestroyNodeSet((NativeInterop.PairSet*)self);

    internal static unsafe void DestroyPairVector(NativeInterop.PairVectorBase* self) => DestroyPairMap((NativeInterop.PairMap*)self);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsKeyNotEqual(NativeInterop.PairNodeKey* _Left, NativeInterop.PairNodeKey* _Right) => ((*(int*)((IntPtr)(void*)_Left + 8) == *(int*)((IntPtr)(void*)_Right + 8) ? 1 : 0) == 0 ? 1 : 0) != 0;

    internal static unsafe void DestroyPairMap(NativeInterop.PairMap* self)
    {
        // Same order as DestroyVectorStorage: erase every node, then delete the 8-byte block
        // pointed to at offset 0.
        EraseMapTree((NativeInterop.MapNodeBase*)self, (NativeInterop.MapAllocator*)self);
        NativeMethods.delete(*(int*)self, 8U);
    }

    internal static unsafe NativeInterop.SetIterator* CopyIteratorState(NativeInterop.PairSet* self, NativeInterop.SetIterator* result)
    {
        *(int*)((IntPtr)(void*)result + 4) = 0;
        *(int*)((IntPtr)(void*)result + 8) = *(int*)((IntPtr)(void*)self + 4);
        *(int*)result = *(int*)self;
        return result;
    }

    internal static unsafe void DestroyNodeSet(NativeInterop.PairSet* self)
    {
        EraseSetTree((NativeInterop.SetList*)self, (NativeInterop.SetAllocator*)self);
        NativeMethods.delete(*(int*)self, 8U);
    }

    internal static unsafe NativeInterop.PairSetBase* ConstructEmptySet(NativeInterop.PairSetBase* self)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)(void*)self + 4) = 0;
        *(int*)((IntPtr)(void*)self + 8) = 0;
        InitPairSetHead((NativeInterop.PairSet*)self);
        return self;
    }

    internal static unsafe int* AppendInt(NativeInterop.CopyableHandle* self, int* value)
    {
        uint last = (uint)*(int*)((IntPtr)(void*)self + 8);
        // When the last pointer (offset 8) has reached the end of storage (offset 12), the growth
        // path reallocates. Otherwise the value is stored in place.
        return (int)last == *(int*)((IntPtr)(void*)self + 12) ? AppendIntWithGrowth(self, (int)last, value) : AppendIntInPlace(self, value);
    }

    internal static unsafe NativeInterop.ListIterator* ConstructListIterator(
      NativeInterop.ListIterator* self,
      NativeInterop.SetNode* _Pnode,
      NativeInterop.SetList* _Plist)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)(void*)self + 4) = 0;
        *(int*)((IntPtr)(void*)self + 8) = (int)_Pnode;
        // A null list leaves the owner field zero. Otherwise the list's first field is copied into
        // it.
        if ((IntPtr)_Plist != IntPtr.Zero)
            *(int*)self = *(int*)_Plist;
        else
            *(int*)self = 0;
        return self;
    }

    internal static unsafe NativeInterop.PairMap* ConstructEmptyMap(NativeInterop.PairMap* self, NativeInterop.MapConstructTag* _Parg)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)(void*)self + 4) = 0;
        *(int*)((IntPtr)(void*)self + 8) = 0;
        InitPairMapHead(self);
        return self;
    }

    internal static unsafe NativeInterop.SetIterator* CloneIteratorState(NativeInterop.PairSet* self, NativeInterop.SetIterator* result)
    {
        *(int*)((IntPtr)(void*)result + 4) = 0;
        *(int*)((IntPtr)(void*)result + 8) = *(int*)((IntPtr)(void*)self + 4);
        *(int*)result = *(int*)self;
        return result;
    }

    internal static unsafe NativeInterop.PairSet* ConstructEmptyPairSet(NativeInterop.PairSet* self, NativeInterop.MapConstructTag* _Parg)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)(void*)self + 4) = 0;
        *(int*)((IntPtr)(void*)self + 8) = 0;
        InitPairSetHead(self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBelowBound(NativeInterop.PairSet* self, NativeInterop.SetNode* _Bound, int* _Keyval) => *((sbyte*)_Bound + 13) == (sbyte)0 && (*_Keyval < *(int*)((IntPtr)(void*)_Bound + 16) ? 1 : 0) == 0;

    internal static unsafe void EraseMapSubtree(NativeInterop.MapNodeBase* self, NativeInterop.MapAllocator* _Al, NativeInterop.MapNode* _Rootnode)
    {
        if (*((sbyte*)_Rootnode + 13) != (sbyte)0)
            return;
        do
        {
            // Same traversal as EraseSubtree. Each map node is freed through DestroyMapNode, which
            // also destroys the nested set it holds.
            EraseMapSubtree(self, _Al, *(NativeInterop.MapNode**)((IntPtr)(void*)_Rootnode + 8));
            NativeInterop.MapNode* node = _Rootnode;
            _Rootnode = *(NativeInterop.MapNode**)_Rootnode;
            DestroyMapNode(_Al, node);
        }
        while (*((sbyte*)_Rootnode + 13) == (sbyte)0);
    }

    internal static unsafe void EraseSetSubtree(NativeInterop.SetList* self, NativeInterop.SetAllocator* _Al, NativeInterop.SetNode* _Rootnode)
    {
        if (*((sbyte*)_Rootnode + 13) != (sbyte)0)
            return;
        do
        {
            EraseSetSubtree(self, _Al, *(NativeInterop.SetNode**)((IntPtr)(void*)_Rootnode + 8));
            NativeInterop.SetNode* node = _Rootnode;
            _Rootnode = *(NativeInterop.SetNode**)_Rootnode;
            // Set nodes are 20 bytes and hold plain ints, so they are freed directly with no
            // per-value cleanup.
            NativeMethods.delete((void*)node, 20U);
        }
        while (*((sbyte*)_Rootnode + 13) == (sbyte)0);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBelowBoundMap(NativeInterop.PairMap* self, NativeInterop.MapNode* _Bound, int* _Keyval) => *((sbyte*)_Bound + 13) == (sbyte)0 && (*_Keyval < *(int*)((IntPtr)(void*)_Bound + 16) ? 1 : 0) == 0;

    internal static unsafe int* CopyIntRange(int* _First, int* _Last, int* _Dest, NativeInterop.IntBuffer* _Al)
    {
        CopyIntRangeRaw(_First, _Last, _Dest);
        // Returns the position just past the copied ints. For example, copying 3 ints returns
        // _Dest plus 12 bytes.
        return (int*)((byte*)_Dest + ((byte*)_Last - (byte*)_First >> 2) * 4);
    }

    internal static unsafe void ReleaseIntBuffer(NativeInterop.IntBufferHolder* self) => FreeSetBuffer((NativeInterop.SetBufferHolder*)self);

    internal static unsafe void ReleaseIndexBuffer(NativeInterop.IndexBufferHolder* self) => FreeSetBuffer((NativeInterop.SetBufferHolder*)self);

    internal static unsafe void ReleaseNodeBuffer(NativeInterop.NodeBufferHolder* self) => FreeMapBuffer((NativeInterop.MapBufferHolder*)self);

    internal static unsafe void DestroyMapNode(NativeInterop.MapAllocator* _Al, NativeInterop.MapNode* _Ptr)
    {
        // The map value begins at offset 16, and its nested set sits 4 bytes into it. That set has
        // to be destroyed before the 32-byte node is freed, or its own nodes would never be
        // released.
        NativeInterop.PairSetBase* valueSet = (NativeInterop.PairSetBase*)((IntPtr)(void*)_Ptr + 16 + 4);
        DestroyNodeSet((NativeInterop.PairSet*)valueSet);
        NativeMethods.delete((void*)_Ptr, 32U);
    }

    internal static unsafe int* CopyIntRangeRaw(int* _First, int* _Last, int* _Dest)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        // memmove handles overlapping ranges. The returned pointer is _Dest advanced by the same
        // byte count.
        NativeMethods.memmove((void*)_Dest, (void*)_First, byteCount);
        return (int*)((byte*)_Dest + byteCount);
    }

    internal static unsafe NativeInterop.MapNode* CreateMapHead(NativeInterop.MapAllocator* _Al)
    {
        NativeInterop.MapNode* head = AllocateMapNodes(_Al, 1U);
        *(int*)head = (int)head;
        *(int*)((IntPtr)(void*)head + 4) = (int)head;
        *(int*)((IntPtr)(void*)head + 8) = (int)head;
        *((sbyte*)head + 12) = (sbyte)1;
        *((sbyte*)head + 13) = (sbyte)1;
        return head;
    }

    internal static unsafe NativeInterop.SetNode* CreateSetHead(NativeInterop.SetAllocator* _Al)
    {
        NativeInterop.SetNode* head = AllocateSetNodes(_Al, 1U);
        *(int*)head = (int)head;
        *(int*)((IntPtr)(void*)head + 4) = (int)head;
        *(int*)((IntPtr)(void*)head + 8) = (int)head;
        *((sbyte*)head + 12) = (sbyte)1;
        *((sbyte*)head + 13) = (sbyte)1;
        return head;
    }

    internal static unsafe void FreeMapBuffer(NativeInterop.MapBufferHolder* self)
    {
        uint buffer = (uint)*(int*)((IntPtr)(void*)self + 4);
        if (buffer == 0U)
            return;
        NativeMethods.delete(buffer, 32U);
    }

    internal static unsafe void FreeSetBuffer(NativeInterop.SetBufferHolder* self)
    {
        uint buffer = (uint)*(int*)((IntPtr)(void*)self + 4);
        if (buffer == 0U)
            return;
        // Buffers here are freed with a 20-byte size, matching set nodes, while FreeMapBuffer uses
        // 32.
        NativeMethods.delete(buffer, 20U);
    }

    internal static unsafe uint GetMaxMapSize(NativeInterop.PairMap* self) => 134217727;

    /// <summary>
    /// 214748364 is the whole part of 4294967295 divided by 20, so count times 20 fits in 32 bits.
    /// AllocateSetNodes enforces the same limit.
    /// </summary>
    internal static unsafe uint GetMaxSetSize(NativeInterop.PairSet* self) => 214748364;

    internal static unsafe uint CalculateGrowth(NativeInterop.CopyableHandle* self, uint _Newsize)
    {
        // Capacity is the storage span between offset 4 and offset 12, in ints. Growth adds half
        // the capacity and uses _Newsize when that is larger. For example, capacity 10 and
        // _Newsize 11 give 15. When adding half would pass the maximum, the maximum is returned
        // instead.
        uint capacity = (uint)(*(int*)((IntPtr)(void*)self + 12) - *(int*)((IntPtr)(void*)self + 4) >> 2);
        uint maxSize = GetMaxIntCount(self);
        uint half = capacity >> 1;
        return capacity <= maxSize - half ? Math.Max(half + capacity, _Newsize) : maxSize;
    }

    internal static unsafe NativeInterop.MapNode* AllocateMapNodes(NativeInterop.MapAllocator* allocator, uint _Count)
    {
        if (_Count > 134217727U)
            ThrowBadAlloc();
        uint byteCount = _Count * 32U;
        void* block;
        if (byteCount == 0U)
            block = (void*)null;
        else if (byteCount >= 4096U)
            block = AllocateLargeBlock(byteCount);
        else
            block = (void*)NativeMethods.@new(byteCount);
        return (NativeInterop.MapNode*)block;
    }

    internal static unsafe NativeInterop.SetNode* AllocateSetNodes(NativeInterop.SetAllocator* allocator, uint _Count)
    {
        // Same allocation scheme as AllocateTreeNodes, sized for 20-byte set nodes.
        if (_Count > 214748364U)
            ThrowBadAlloc();
        uint byteCount = _Count * 20U;
        void* block;
        if (byteCount == 0U)
            block = (void*)null;
        else if (byteCount >= 4096U)
            block = AllocateLargeBlock(byteCount);
        else
            block = (void*)NativeMethods.@new(byteCount);
        return (NativeInterop.SetNode*)block;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLessThan(int _Left, int _Right) => _Left < _Right;

    internal static unsafe void ReleaseBstrData(BstrHandle.Data_t* self)
    {
        // Each string is freed with the call that matches how it was allocated, and its field is
        // then zeroed, so a second call does nothing.
        uint wideString = (uint)*(int*)self;
        if (wideString != 0U)
        {
            NativeMethods.SysFreeString(wideString);
            *(int*)self = 0;
        }
        uint narrowString = (uint)*(int*)((IntPtr)(void*)self + 4);
        if (narrowString == 0U)
            return;
        DeleteCharArray(narrowString);
        *(int*)((IntPtr)(void*)self + 4) = 0;
    }

    internal static unsafe void ReleaseBstr(BstrHandle* self)
    {
        // A null data pointer means nothing is held. Otherwise one reference is released and the
        // pointer is cleared.
        uint data = (uint)*(int*)self;
        if (data == 0U)
            return;
        ReleaseBstrReference(data);
        *(int*)self = 0;
    }

    internal static unsafe BstrHandle.Data_t* InitBstrData(
      BstrHandle.Data_t* self,
      char* bstr,
      [MarshalAs(UnmanagedType.U1)] bool fCopy)
    {
        *(int*)((IntPtr)(void*)self + 4) = 0;
        *(int*)((IntPtr)(void*)self + 8) = 1;
        // With fCopy set and a non-null string, an exact byte-length copy is made, and a failed
        // copy raises a COM error. Otherwise the given pointer is stored as is.
        if (fCopy && bstr != null)
        {
            char* copy = NativeMethods.SysAllocStringByteLen((sbyte*)bstr, NativeMethods.SysStringByteLen(bstr));
            *(int*)self = (int)copy;
            if (copy == null)
                _com_issue_error(-2147024882);
        }
        else
            *(int*)self = (int)bstr;
        return self;
    }

    internal static unsafe BstrHandle* ConstructBstr(
      BstrHandle* self,
      char* bstr,
      [MarshalAs(UnmanagedType.U1)] bool fCopy)
    {
        // The 12-byte block is freed and the exception rethrown if initialisation throws. A null
        // block is stored first and then raises a COM error.
        BstrHandle.Data_t* data = (BstrHandle.Data_t*)NativeMethods.@new(12U);
        try
        {
            data = data == null ? (BstrHandle.Data_t*)null : InitBstrData(data, bstr, fCopy);
        }
        catch
        {
            NativeMethods.delete((void*)data, 12U);
            throw;
        }
        *(int*)self = (int)data;
        if ((IntPtr)data == IntPtr.Zero)
            _com_issue_error(-2147024882);
        return self;
    }

    internal static unsafe void OnTimerDefault(CWnd* self, uint nIDEvent) => DefaultWindowProc(self);

    internal static unsafe CFont* GetWindowFont(CWnd* self) => (CFont*)GdiObjectFromHandle(NativeMethods.SendMessageW(*(int*)((IntPtr)(void*)self + 32), 49U, 0U, 0));

    internal static unsafe void ReleaseConvertedString(ATL.ConvertedString* self)
    {
        void* buffer = (void*)*(int*)self;
        // When the pointer still refers to the inline buffer at offset 4, no heap memory was
        // taken, so nothing is freed.
        if ((IntPtr)buffer == (IntPtr)(void*)self + 4)
            return;
        NativeMethods.free(buffer);
    }

    internal static unsafe void ConvertAnsiToWide(ATL.ConvertedString* self, sbyte* psz, uint nCodePage)
    {
        if ((IntPtr)psz == IntPtr.Zero)
        {
            *(int*)self = 0;
        }
        else
        {
            sbyte* pChar = psz;
            if (*psz != (sbyte)0)
            {
                do
                    ++pChar;
                while ((int)*pChar != 0);
            }
            // The length counts the terminating zero. For example, "abc" gives 4.
            int length = (int)(pChar - psz + 1);
            // The first attempt assumes one wide char per input byte and uses the 128-char inline
            // buffer at offset 4 when that is large enough.
            ConvAllocMemory((char**)self, length, (char*)((IntPtr)(void*)self + 4), 128);
            if (0U == NativeMethods.MultiByteToWideChar(nCodePage, 0U, psz, length, *(int*)self, length))
            {
                // Only this one error code triggers a retry. The needed size is obtained by
                // calling with a zero output length, and the buffer is reallocated to it. Any
                // other failure, or a failed retry, releases the buffer and throws.
                if (122U == NativeMethods.GetLastError())
                {
                    int cchWideChar = NativeMethods.MultiByteToWideChar(nCodePage, 0U, psz, length, 0, 0);
                    ConvAllocMemory((char**)self, cchWideChar, (char*)((IntPtr)(void*)self + 4), 128);
                    if (0U != NativeMethods.MultiByteToWideChar(nCodePage, 0U, psz, length, *(int*)self, cchWideChar))
                        return;
                }
                ConvFreeMemory(*(char**)self, (char*)((IntPtr)(void*)self + 4), 128);
                ThrowLastError();
            }
        }
    }

    internal static void ThrowLastError()
    {
        uint lastError = NativeMethods.GetLastError();
        uint dwError;
        // Values that are zero or negative as signed ints are passed through unchanged. Positive
        // codes keep their low 16 bits ORed with a fixed high pattern. For example, 5 becomes
        // 2147942405.
        if ((int)lastError <= 0)
            dwError = lastError;
        else
            dwError = lastError & ushort.MaxValue | 2147942400U;
        ThrowHResult((int)dwError);
    }
}
