internal partial class Module1 {
    /// <summary>
    /// Each row pairs a dialog control ID with the byte offset of that control's CWnd member inside
    /// the CNotesView block. NotesViewDoDataExchange binds the rows in table order. The offsets
    /// 3408 through 30952 also appear in NotesViewGridOffsets, so moving one of those controls
    /// means editing both tables.
    /// </summary>
    private static readonly int[,] NotesViewControlMap = {
        { 1055, 208 }, { 1056, 336 }, { 1043, 464 }, { 1046, 592 }, { 1044, 720 },
        { 1058, 848 }, { 1075, 976 }, { 1057, 1104 }, { 1005, 1232 }, { 1072, 1360 },
        { 1010, 1488 }, { 1059, 1616 }, { 1074, 1744 }, { 1060, 1872 }, { 1020, 2000 },
        { 1061, 2128 }, { 1062, 2256 }, { 1083, 2384 }, { 1063, 2512 }, { 1009, 2640 },
        { 1073, 2768 }, { 1016, 2896 }, { 1065, 3024 }, { 1017, 3152 }, { 1066, 3280 },
        { 1028, 3408 }, { 1029, 5376 }, { 1040, 7344 }, { 1048, 9304 }, { 1025, 11272 },
        { 1026, 13240 }, { 1027, 15208 }, { 1030, 17176 }, { 1031, 19144 }, { 1032, 21112 },
        { 1033, 23080 }, { 1034, 25048 }, { 1036, 27016 }, { 1038, 28984 }, { 1039, 30952 },
        { 1018, 32920 }, { 1019, 33048 }, { 1045, 33176 },
    };

    /// <summary>
    /// These are the same offsets as the larger members in NotesViewControlMap.
    /// NotesViewUpdateControls enables or disables all of them together through the single
    /// enableGrids value.
    /// </summary>
    private static readonly int[] NotesViewGridOffsets = {
        3408, 5376, 7344, 9304, 11272, 13240, 15208, 17176,
        19144, 21112, 23080, 25048, 27016, 28984, 30952,
    };

    /// <summary>
    /// Makes *ppBuff point at room for at least nLength 2-byte chars. It uses the caller's fixed
    /// buffer when nLength fits and the heap otherwise. For example, with nFixedBufferLength 128
    /// and *ppBuff still on the fixed buffer, nLength 300 calls calloc(300, 2) for 600 bytes. A
    /// buffer set up here must be released with ConvFreeMemory, which tells the two storage kinds
    /// apart the same way.
    /// </summary>
    internal static unsafe void ConvAllocMemory(char** ppBuff, int nLength, char* pszFixedBuffer, int nFixedBufferLength) {
        // All three argument checks raise the same code through ThrowHResult, before any pointer
        // is dereferenced.
        if (ppBuff == null) {
            ThrowHResult(-2147024809);
        }
        // A zero length is accepted and always fits the fixed buffer.
        if (nLength < 0) {
            ThrowHResult(-2147024809);
        }
        if (pszFixedBuffer == null) {
            ThrowHResult(-2147024809);
        }
        // A pointer that differs from the fixed buffer is a heap block left by an earlier call, so
        // it must be either resized or freed.
        if (*ppBuff != pszFixedBuffer) {
            if (nLength > nFixedBufferLength) {
                // The result is stored only after its null check, so a failed resize cannot
                // overwrite *ppBuff with null.
                char* reallocated = (char*)_recalloc(*ppBuff, (uint)nLength, 2u);
                if (reallocated == null) {
                    ThrowHResult(-2147024882);
                }
                *ppBuff = reallocated;
            } else {
                // The request now fits, so the heap block is released and the pointer returns to
                // the fixed buffer.
                free(*ppBuff);
                *ppBuff = pszFixedBuffer;
            }
        } else if (nLength > nFixedBufferLength) {
            *ppBuff = (char*)calloc((uint)nLength, 2u);
        } else {
            *ppBuff = pszFixedBuffer;
        }
        // This check covers the calloc branch, the only branch that assigns without checking its
        // own result.
        if (*ppBuff == null) {
            ThrowHResult(-2147024882);
        }
    }

    /// <summary>
    /// The heap is freed only when pBuff is not the fixed buffer; nFixedBufferLength plays no part
    /// in the decision.
    /// </summary>
    internal static unsafe void ConvFreeMemory(char* pBuff, char* pszFixedBuffer, int nFixedBufferLength) {
        if (pBuff != pszFixedBuffer) {
            free(pBuff);
        }
    }

    /// <summary>
    /// The out-of-memory code used by ConvAllocMemory goes to AfxThrowMemoryException. Every other
    /// code becomes an OLE exception carrying hr.
    /// </summary>
    internal static void ThrowHResult(int hr) {
        if (hr == -2147024882) {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal static unsafe CRuntimeClass* MainFrameGetBaseClass() {
        return MdiFrameWndExGetThisClass();
    }

    internal static unsafe AFX_MSGMAP* MainFrameGetMessageMap(CMainFrame* frame) {
        return MainFrameGetThisMessageMap();
    }

    /// <summary>
    /// Chooses icon resource 161 or 162 by the flag and loads it from the module's resource handle
    /// at the size given by the two system metrics. It then sends the icon to the window handle
    /// held at offset 12304 of the frame and refreshes the tabbed-bar icons so they match.
    /// </summary>
    internal static unsafe void MainFrameSetDockingWindowIcons(CMainFrame* frame, int bHiColorIcons) {
        int iconHeight = GetSystemMetrics(50);
        int iconWidth = GetSystemMetrics(49);
        int iconId = bHiColorIcons == 0 ? 161 : 162;
        HICON__* icon = (HICON__*)LoadImageW(*(HINSTANCE__**)((nint)AfxGetModuleState() + 12), (char*)(ushort)iconId, 1u, iconWidth, iconHeight, 0u);
        SendMessageW(*(WindowHandle**)((nint)frame + 12304), 128u, 0u, (int)icon);
        UpdateMdiTabbedBarsIcons((CMDIFrameWndEx*)frame);
    }

    /// <summary>
    /// Calls WndUpdateData with 0 first, so controls are filled from member data before the list at
    /// offset 200 gets its item height. The height is the metric value cut to 16 bits. The base
    /// dialog's init result is returned unchanged.
    /// </summary>
    internal static unsafe int WindowsManagerDialogInit(CMFCWindowsManagerDialog2* dialog) {
        WndUpdateData((CWnd*)dialog, 0);
        uint itemHeight = (uint)GetSystemMetrics(49);
        SendMessageW(*(WindowHandle**)((nint)dialog + 200), 416u, 0u, (ushort)itemHeight);
        return WindowsManagerDialogBaseInit((CMFCWindowsManagerDialog*)dialog);
    }

    internal static unsafe void WindowsManagerDialogDestroy(CMFCWindowsManagerDialog2* dialog) {
        WindowsManagerDialogBaseDestroy((CMFCWindowsManagerDialog*)dialog);
    }

    /// <summary>
    /// This override, and the two below it, return 1 no matter what the pane, mini frame or menu
    /// is.
    /// </summary>
    internal static unsafe int OnCloseDockingPane(CMDIFrameWndEx* frame, CDockablePane* pane) {
        return 1;
    }

    internal static unsafe int OnCloseMiniFrame(CMDIFrameWndEx* frame, CPaneFrameWnd* miniFrame) {
        return 1;
    }

    internal static unsafe int OnTearOffMenu(CMDIFrameWndEx* frame, CMFCPopupMenu* popupMenu, CPane* pane) {
        return 1;
    }

    /// <summary>
    /// Both this override and OnSizeMdiClient have empty bodies, so these notifications cause no
    /// drawing or layout work here.
    /// </summary>
    internal static unsafe void OnDrawMenuLogo(CMDIFrameWndEx* frame, CDC* dc, CMFCPopupMenu* popupMenu, CRect* rect) {
    }

    internal static unsafe void OnSizeMdiClient(CMDIFrameWndEx* frame, CRect* rectOld, CRect* rectNew) {
    }

    /// <summary>
    /// This override, and the two below it, always report 0.
    /// </summary>
    internal static unsafe int OnEraseMdiClientBackground(CMDIFrameWndEx* frame, CDC* dc) {
        return 0;
    }

    internal static unsafe int GetToolbarButtonToolTipText(CMDIFrameWndEx* frame, CMFCToolBarButton* button, ATL.FileNameString* text) {
        return 0;
    }

    internal static unsafe int OnMenuButtonToolHitTest(CMDIFrameWndEx* frame, CMFCToolBarButton* button, tagTOOLINFOW* toolInfo) {
        return 0;
    }

    /// <summary>
    /// Forwards to the frame implementation object embedded at offset 848 of the frame, then
    /// reports the request as handled.
    /// </summary>
    internal static unsafe int OnShowCustomizePane(CMDIFrameWndEx* frame, CMFCPopupMenu* pMenuPane, uint uiToolbarID) {
        ShowQuickCustomizePane((CFrameImpl*)((nint)frame + 848), pMenuPane, uiToolbarID);
        return 1;
    }

    /// <summary>
    /// Returns the flag stored at offset 328 of the frame as is.
    /// </summary>
    internal static unsafe int CanConvertControlBarToMdiChild(CMDIFrameWndEx* frame) {
        return *(int*)((nint)frame + 328);
    }

    internal static unsafe uint FrameGetMenuBarVisibility(CFrameWnd* frame) {
        return *(uint*)((nint)frame + 212);
    }

    /// <summary>
    /// Every CWnd wrapper in this code keeps its window handle at offset 32. The button, view and
    /// splash code below read it the same way.
    /// </summary>
    internal static unsafe int WndIsWindowVisible(CWnd* window) {
        return IsWindowVisible(*(WindowHandle**)((nint)window + 32));
    }

    /// <summary>
    /// Casting the ID to 16 bits lets it be passed as a pointer-form integer resource name. Type
    /// code 4 tells AfxFindResourceHandle which module to search before the menu is loaded and
    /// attached.
    /// </summary>
    internal static unsafe int LoadMenuResource(CMenu* menu, uint nIDResource) {
        ushort resourceId = (ushort)nIDResource;
        return MenuAttach(menu, LoadMenuW(AfxFindResourceHandle((char*)resourceId, (char*)4), (char*)resourceId));
    }

    /// <summary>
    /// Bit 0 of the archive's mode field at offset 24 picks the direction: clear writes the array
    /// and set reads it. Each pass moves at most 536870911 handles, so the byte count chunk * 4 =
    /// 2147483644 still fits in a uint. For example, nCount 10 is one 40-byte pass.
    /// </summary>
    internal static unsafe void SerializeWindowHandles(CArchive* ar, WindowHandle** pElements, int nCount) {
        // A null array is allowed only with a zero count, in which case neither loop runs.
        if (nCount != 0 && pElements == null) {
            AfxThrowInvalidArgException();
        }
        uint remaining = (uint)nCount;
        WindowHandle** current = pElements;
        if ((*(int*)((nint)ar + 24) & 1) == 0) {
            while (remaining > 0u) {
                uint chunk = remaining >= 536870911u ? 536870911u : remaining;
                ArchiveWrite(ar, current, chunk * 4u);
                remaining -= chunk;
                current = (WindowHandle**)((nint)current + (int)(chunk * 4u));
            }
        } else {
            while (remaining > 0u) {
                uint chunk = remaining >= 536870911u ? 536870911u : remaining;
                uint bytes = chunk * 4u;
                // A short read raises archive exception code 3. The break is reached only if that
                // call returns.
                if (ArchiveRead(ar, current, bytes) != bytes) {
                    AfxThrowArchiveException(3, null);
                    break;
                }
                remaining -= chunk;
                current = (WindowHandle**)((nint)current + (int)(chunk * 4u));
            }
        }
    }

    /// <summary>
    /// Zeroes the four count and position fields, frees the block chain at offset 20, then clears
    /// that pointer so the list no longer refers to freed blocks.
    /// </summary>
    internal static unsafe void NodeListRemoveAll(NodeList* list) {
        *(int*)((nint)list + 12) = 0;
        *(int*)((nint)list + 16) = 0;
        *(int*)((nint)list + 8) = 0;
        *(int*)((nint)list + 4) = 0;
        FreeDataChain(*(CPlex**)((nint)list + 20));
        *(int*)((nint)list + 20) = 0;
    }

    /// <summary>
    /// Overflow-checked addition that tests the headroom before adding. With tLeft 4294967288 and
    /// tRight 8, the headroom 7 is less than 8, so it throws. With 10 and 8 it returns 18.
    /// </summary>
    internal static uint AtlAdd(uint tLeft, uint tRight) {
        uint sum = 0u;
        if (uint.MaxValue - tLeft >= tRight) {
            sum = tLeft + tRight;
        } else {
            ThrowHResult(-2147024362);
        }
        return sum;
    }

    /// <summary>
    /// Each block carries an 8-byte header whose first pointer links to the previous head of the
    /// state's list. The caller receives the address just past that header. AtlAdd makes a size
    /// near uint.MaxValue throw instead of wrapping to a tiny allocation. A failed malloc returns
    /// null and leaves the list unchanged.
    /// </summary>
    internal static unsafe void* SafeAllocaAllocate(ATL._ATL_SAFE_ALLOCA_IMPL.SafeAllocaState* state, uint nRequestedSize) {
        ATL._ATL_SAFE_ALLOCA_IMPL.SafeAllocaState.CAtlSafeAllocBufferNode* node = (ATL._ATL_SAFE_ALLOCA_IMPL.SafeAllocaState.CAtlSafeAllocBufferNode*)malloc(AtlAdd(nRequestedSize, 8u));
        if (node == null) {
            return null;
        }
        *(void**)node = *(void**)state;
        *(void**)state = node;
        return (void*)((nint)node + 8);
    }

    internal static unsafe void SafeAllocaScopeDestroy(ATL.SafeAllocaScope* scope) {
    }

    /// <summary>
    /// Compares the two GUIDs byte by byte over all 16 bytes and stops at the first difference.
    /// Returns 1 or 0 rather than a bool.
    /// </summary>
    internal static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2) {
        byte* left = (byte*)rguid1;
        byte* right = (byte*)rguid2;
        for (int i = 0; i < 16; i++) {
            if (left[i] != right[i]) {
                return 0;
            }
        }
        return 1;
    }

    internal static unsafe void GdiplusFree(void* in_pVoid) {
        GdipFree(in_pVoid);
    }

    /// <summary>
    /// Stores the loaded bitmap handle at offset 4, then recomputes the cached bitmap description
    /// using default orientation.
    /// </summary>
    internal static unsafe void ImageLoadFromResource(ATL.CImage* image, HINSTANCE__* hInstance, uint nIDResource) {
        *(void**)((nint)image + 4) = LoadImageW(hInstance, (char*)(ushort)nIDResource, 0u, 0, 0, 8192u);
        ImageUpdateBitmapInfo(image, ATL.CImage.DIBOrientation.DIBOR_DEFAULT);
    }

    /// <summary>
    /// Hands the bitmap handle to the caller and resets size, bit and palette-related fields.
    /// Offsets 32 and 36 are set to -1, so the image no longer owns or describes the bitmap. The
    /// caller becomes responsible for deleting it.
    /// </summary>
    internal static unsafe HBITMAP__* ImageDetach(ATL.CImage* image) {
        HBITMAP__* bitmap = *(HBITMAP__**)((nint)image + 4);
        *(int*)((nint)image + 4) = 0;
        *(int*)((nint)image + 8) = 0;
        *(int*)((nint)image + 12) = 0;
        *(int*)((nint)image + 16) = 0;
        *(int*)((nint)image + 24) = 0;
        *(int*)((nint)image + 20) = 0;
        *(int*)((nint)image + 32) = -1;
        *(int*)((nint)image + 36) = -1;
        *(sbyte*)((nint)image + 29) = 0;
        *(sbyte*)((nint)image + 28) = 0;
        return bitmap;
    }

    /// <summary>
    /// The count at offset 28 is changed only inside the critical section. When it reaches zero,
    /// ReleaseGdiPlus enters the same section again. This works because a Win32 critical section
    /// can be re-entered by the thread that holds it.
    /// </summary>
    internal static unsafe void DecreaseImageCount(ATL.CImage.CInitGDIPlus* init) {
        _RTL_CRITICAL_SECTION* section = (_RTL_CRITICAL_SECTION*)((nint)init + 4);
        EnterCriticalSection(section);
        *(int*)((nint)init + 28) -= 1;
        if (*(int*)((nint)init + 28) == 0) {
            ReleaseGdiPlus(init);
        }
        LeaveCriticalSection(section);
    }

    /// <summary>
    /// Clears the token, the count and the error field before setting up the critical section. On
    /// failure, a positive error code keeps its low 16 bits and is ORed with -2147024896. For
    /// example, 8 becomes -2147024888. Zero or negative values are stored unchanged.
    /// </summary>
    internal static unsafe ATL.CImage.CInitGDIPlus* InitGdiPlusConstruct(ATL.CImage.CInitGDIPlus* init) {
        *(int*)init = 0;
        *(int*)((nint)init + 28) = 0;
        *(int*)((nint)init + 32) = 0;
        if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)((nint)init + 4), 0u, 0u) == 0) {
            uint error = GetLastError();
            *(int*)((nint)init + 32) = (int)error <= 0 ? (int)error : (int)error & 65535 | -2147024896;
        }
        return init;
    }

    /// <summary>
    /// Shuts GDI+ down only for a nonzero token, then clears the token so a second call does
    /// nothing.
    /// </summary>
    internal static unsafe void ReleaseGdiPlus(ATL.CImage.CInitGDIPlus* init) {
        _RTL_CRITICAL_SECTION* section = (_RTL_CRITICAL_SECTION*)((nint)init + 4);
        EnterCriticalSection(section);
        uint token = *(uint*)init;
        if (token != 0u) {
            GdiplusShutdown(token);
        }
        *(uint*)init = 0u;
        LeaveCriticalSection(section);
    }

    internal static int _AfxInitManaged() {
        return 0;
    }

    /// <summary>
    /// X sits at offset 0 and Y at offset 8. Both differences must be strictly below PRECISION, so
    /// a gap exactly equal to PRECISION counts as different.
    /// </summary>
    internal static unsafe bool PointsEqual(Point2D* Pt1, Point2D* Pt2) {
        return System.Math.Abs(*(double*)Pt1 - *(double*)Pt2) < PRECISION
            && System.Math.Abs(*(double*)((nint)Pt1 + 8) - *(double*)((nint)Pt2 + 8)) < PRECISION;
    }

    /// <summary>
    /// Returns an angular step in degrees, based on the ratio precision / R. Large ratios snap to
    /// fixed steps of 90, 60, 45 or 30. Otherwise the step is 2 * acos(1 - ratio). For example, R
    /// 100 and precision 1 give acos(0.99) ≈ 0.1415 rad, doubled to ≈ 16.2°. R of zero with a
    /// positive precision gives an infinite ratio and so returns 90.
    /// </summary>
    internal static double ComputeApproxAngStep(double R, double precision) {
        double ratio = precision / R;
        if (ratio > 0.28) {
            return 90d;
        }
        if (ratio > 0.133) {
            return 60d;
        }
        if (ratio > 0.076) {
            return 45d;
        }
        if (ratio > 0.034) {
            return 30d;
        }
        // The clamp keeps Acos inside its domain. A negative ratio makes cosine exceed 1 and
        // yields a step of 0. A NaN ratio passes every test and comes out as NaN.
        double cosine = 1d - ratio;
        double angle;
        if (cosine > 1d) {
            angle = 0d;
        } else if (cosine < -1d) {
            angle = System.Math.PI;
        } else {
            angle = System.Math.Acos(cosine);
        }
        return angle * 2d * 180d / System.Math.PI;
    }

    /// <summary>
    /// Copies only the fields at offsets 0 and 8 and leaves the field at offset 4 untouched.
    /// TreeConstIteratorAssign below does the same.
    /// </summary>
    internal static unsafe NativeInterop.TreeIterator* TreeIteratorAssign(NativeInterop.TreeIterator* iterator, NativeInterop.TreeIterator* other) {
        *(int*)iterator = *(int*)other;
        *(int*)((nint)iterator + 8) = *(int*)((nint)other + 8);
        return iterator;
    }

    internal static unsafe NativeInterop.TreeIterator* TreeConstIteratorAssign(NativeInterop.TreeIterator* iterator, NativeInterop.TreeIterator* other) {
        *(int*)iterator = *(int*)other;
        *(int*)((nint)iterator + 8) = *(int*)((nint)other + 8);
        return iterator;
    }

    /// <summary>
    /// Unlike the assignments, construction also zeroes the field at offset 4.
    /// </summary>
    internal static unsafe NativeInterop.TreeIterator* TreeIteratorConstruct(NativeInterop.TreeIterator* iterator, NativeInterop.TreeIterator* other) {
        *(int*)((nint)iterator + 4) = 0;
        *(int*)iterator = *(int*)other;
        *(int*)((nint)iterator + 8) = *(int*)((nint)other + 8);
        return iterator;
    }

    /// <summary>
    /// Both scales must have a magnitude of at least PRECISION, otherwise it throws. X is stored at
    /// offset 32 and Y at offset 40.
    /// </summary>
    internal static unsafe void UcsSetScale(CUcs2D* ucs, double fKx, double fKy) {
        if (!(System.Math.Abs(fKx) < PRECISION) && !(System.Math.Abs(fKy) < PRECISION)) {
            *(double*)((nint)ucs + 32) = fKx;
            *(double*)((nint)ucs + 40) = fKy != 0d ? fKy : fKx;
        } else {
            AfxThrowInvalidArgException();
        }
    }

    /// <summary>
    /// Moves P by the origin at offsets 0 and 8 and projects onto the axis at offsets 16 and 24: a
    /// dot product gives x and a cross product gives y. Each is then divided by its scale. For
    /// example, origin (1,1), axis (0,1) and scales 1 map (1,3) to (2,0). Because dx and dy are
    /// read before any write, result may be the same point as P.
    /// </summary>
    internal static unsafe Point2D* UcsToLocal(CUcs2D* ucs, Point2D* result, Point2D* P) {
        double dx = *(double*)P - *(double*)ucs;
        double dy = *(double*)((nint)P + 8) - *(double*)((nint)ucs + 8);
        double axisX = *(double*)((nint)ucs + 16);
        double axisY = *(double*)((nint)ucs + 24);
        *(double*)result = (axisX * dx + axisY * dy) / *(double*)((nint)ucs + 32);
        *(double*)((nint)result + 8) = (axisX * dy - axisY * dx) / *(double*)((nint)ucs + 40);
        return result;
    }

    /// <summary>
    /// The rectangle is laid out as minX, minY, maxX, maxY. Each bound only moves outward to
    /// include P and is never shrunk.
    /// </summary>
    internal static unsafe void RectIncludePoint(Rect2D* R, Point2D* P) {
        double* bounds = (double*)R;
        double x = *(double*)P;
        double y = *(double*)((nint)P + 8);
        bounds[0] = bounds[0] < x ? bounds[0] : x;
        bounds[2] = bounds[2] > x ? bounds[2] : x;
        bounds[1] = bounds[1] < y ? bounds[1] : y;
        bounds[3] = bounds[3] > y ? bounds[3] : y;
    }

    /// <summary>
    /// The head node must be freed while the block at offset 0 still exists. That 8-byte block is
    /// deleted afterwards.
    /// </summary>
    internal static unsafe void TreeHeadDestroy(NativeInterop.TreeHead* head) {
        TreeHeadFreeHeadNode(head);
        delete(*(void**)head, 8u);
    }

    /// <summary>
    /// The element count is (end - begin) &gt;&gt; 3 because each element is an 8-byte double. For
    /// example, 24 bytes give 3 elements, and index 3 goes to _invoke_watson, which ends the
    /// process.
    /// </summary>
    internal static unsafe double* VectorAt(NativeInterop.VectorBase* vector, uint _Pos) {
        double* first = *(double**)((nint)vector + 4);
        if (_Pos >= (uint)((*(int*)((nint)vector + 8) - (int)first) >> 3)) {
            _invoke_watson(null, null, null, 0u, 0u);
        }
        return first + _Pos;
    }

    /// <summary>
    /// With a null list the owner field becomes 0. The node pointer is stored either way.
    /// </summary>
    internal static unsafe NativeInterop.TreeIterator* TreeIteratorConstruct(NativeInterop.TreeIterator* iterator, NativeInterop.TreeNode* _Pnode, NativeInterop.TreeNodeList* _Plist) {
        *(int*)((nint)iterator + 4) = 0;
        *(NativeInterop.TreeNode**)((nint)iterator + 8) = _Pnode;
        *(int*)iterator = _Plist != null ? *(int*)_Plist : 0;
        return iterator;
    }

    /// <summary>
    /// The head node is 24 bytes. It is first passed to the allocator's free routine and then
    /// deleted.
    /// </summary>
    internal static unsafe void TreeHeadFreeHeadNode(NativeInterop.TreeHead* head) {
        NodeAllocatorFreeNode((NativeInterop.NodeAllocator*)head, *(NativeInterop.TreeNode**)((nint)head + 4));
        delete(*(void**)((nint)head + 4), 24u);
    }

    internal static unsafe void TreeContainerDestroy(NativeInterop.TreeContainer* container) {
        TreeStorageRelease((NativeInterop.TreeStorage*)container);
    }

    internal static unsafe NativeInterop.TreeNode* NodeAllocatorAllocate(NativeInterop.NodeAllocator* allocator, uint _Count) {
        if (_Count > 178956970u) {
            ThrowBadAlloc();
        }
        uint size = _Count * 24u;
        void* memory;
        if (size == 0u) {
            memory = null;
        } else if (size >= 4096u) {
            memory = AllocateLargeBlock(size);
        } else {
            memory = @new(size);
        }
        return (NativeInterop.TreeNode*)memory;
    }

    /// <summary>
    /// Returns the same bound that NodeAllocatorAllocate enforces, so size checks and allocation
    /// agree.
    /// </summary>
    internal static unsafe uint TreeMaxSize(NativeInterop.TreeHead* head) {
        return 178956970u;
    }

    /// <summary>
    /// Deletes the buffer only when its pointer is non-null.
    /// </summary>
    internal static unsafe void TreeStorageRelease(NativeInterop.TreeStorage* storage) {
        void* buffer = *(void**)((nint)storage + 4);
        if (buffer != null) {
            delete(buffer, 24u);
        }
    }

    /// <summary>
    /// Allocates the 33320-byte view and constructs it in place. If the constructor throws,
    /// constructed is still false, and the finally block frees the raw memory before the exception
    /// continues. A failed allocation yields null.
    /// </summary>
    internal static unsafe CObject* NotesViewCreateObject() {
        CNotesView* view = (CNotesView*)@new(33320u);
        bool constructed = false;
        CNotesView* result;
        try {
            result = view != null ? NotesViewConstruct(view) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                ___CxxCallUnwindDelDtor(&OperatorDelete, view);
            }
        }
        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* NotesViewGetBaseClass() {
        return FormViewGetThisClass();
    }

    /// <summary>
    /// Binds every row of NotesViewControlMap in table order.
    /// </summary>
    internal static unsafe void NotesViewDoDataExchange(CNotesView* view, CDataExchange* pDX) {
        for (int i = 0; i < NotesViewControlMap.GetLength(0); i++) {
            DDX_Control(pDX, NotesViewControlMap[i, 0], (CWnd*)((nint)view + NotesViewControlMap[i, 1]));
        }
    }

    internal static unsafe AFX_MSGMAP* NotesViewGetMessageMap(CNotesView* view) {
        return NotesViewGetThisMessageMap();
    }

    /// <summary>
    /// Reads the document at offset 128 of the view and its properties at offset 216 of the
    /// document. A Standard kind disables the material controls and a Custom kind disables the
    /// general ones; any other kind leaves both enabled. Each SendMessageW target sits 32 bytes
    /// past a control member, so it is that control's own window handle (1232 + 32 = 1264), and it
    /// receives readOnly.
    /// </summary>
    internal static unsafe void NotesViewUpdateControls(CNotesView* view) {
        CSrtDoc* doc = *(CSrtDoc**)((nint)view + 128);
        SrtProperties* properties = (SrtProperties*)((nint)doc + 216);
        int allowEdit = GetProperties(properties).bAllowEdit ? 1 : 0;
        uint readOnly = allowEdit == 0 ? 1u : 0u;
        int enableGeneral = 1;
        int enableMaterial = 1;
        Srt.SrtKindEnum kind = GetProperties(properties).GetKind();
        if (kind == Srt.SrtKindEnum.Standard) {
            enableMaterial = 0;
        } else if (kind == Srt.SrtKindEnum.Custom) {
            enableGeneral = 0;
        }
        WndEnableWindow((CWnd*)((nint)view + 208), enableGeneral);
        WndEnableWindow((CWnd*)((nint)view + 336), enableGeneral);
        WndEnableWindow((CWnd*)((nint)view + 464), enableGeneral);
        WndEnableWindow((CWnd*)((nint)view + 592), enableGeneral);
        WndEnableWindow((CWnd*)((nint)view + 1104), enableGeneral);
        WndEnableWindow((CWnd*)((nint)view + 1232), enableGeneral);
        SendMessageW(*(WindowHandle**)((nint)view + 1264), 207u, readOnly, 0);
        WndEnableWindow((CWnd*)((nint)view + 848), enableGeneral);
        // This control needs both edit permission and the general group enabled.
        WndEnableWindow((CWnd*)((nint)view + 976), allowEdit != 0 && enableGeneral != 0 ? 1 : 0);
        WndEnableWindow((CWnd*)((nint)view + 1360), enableGeneral);
        WndEnableWindow((CWnd*)((nint)view + 1488), enableGeneral);
        SendMessageW(*(WindowHandle**)((nint)view + 1520), 207u, readOnly, 0);
        WndEnableWindow((CWnd*)((nint)view + 1616), enableGeneral);
        WndEnableWindow((CWnd*)((nint)view + 1744), enableGeneral);
        SendMessageW(*(WindowHandle**)((nint)view + 1776), 207u, readOnly, 0);
        WndEnableWindow((CWnd*)((nint)view + 1872), enableGeneral);
        WndEnableWindow((CWnd*)((nint)view + 2000), enableGeneral);
        WndEnableWindow((CWnd*)((nint)view + 2128), enableGeneral);
        WndEnableWindow((CWnd*)((nint)view + 2256), enableMaterial);
        WndEnableWindow((CWnd*)((nint)view + 2512), enableMaterial);
        WndEnableWindow((CWnd*)((nint)view + 2384), allowEdit);
        // This control needs edit permission and the properties' permission to change the material
        // count. It is hidden (code 0) whenever the material group is disabled and shown with code
        // 5 otherwise.
        WndEnableWindow((CWnd*)((nint)view + 2640), allowEdit != 0 && GetProperties(properties).AllowChangeMatPropCnt() ? 1 : 0);
        WndShowWindow((CWnd*)((nint)view + 2640), enableMaterial == 0 ? 0 : 5);
        WndEnableWindow((CWnd*)((nint)view + 2768), enableMaterial);
        WndEnableWindow((CWnd*)((nint)view + 2896), enableMaterial);
        SendMessageW(*(WindowHandle**)((nint)view + 2928), 207u, readOnly, 0);
        WndEnableWindow((CWnd*)((nint)view + 3024), enableMaterial);
        WndEnableWindow((CWnd*)((nint)view + 3152), enableMaterial);
        SendMessageW(*(WindowHandle**)((nint)view + 3184), 207u, readOnly, 0);
        SendMessageW(*(WindowHandle**)((nint)view + 32952), 207u, readOnly, 0);
        SendMessageW(*(WindowHandle**)((nint)view + 33080), 207u, readOnly, 0);
        WndEnableWindow((CWnd*)((nint)view + 720), allowEdit);
        WndEnableWindow((CWnd*)((nint)view + 3280), enableMaterial);
        // The grids are enabled only when editing is allowed and the material group is enabled.
        int enableGrids = allowEdit != 0 ? enableMaterial : 0;
        foreach (int offset in NotesViewGridOffsets) {
            WndEnableWindow((CWnd*)((nint)view + offset), enableGrids);
        }
    }

    /// <summary>
    /// Keeps the low 16 style bits. A state of 2 clears bit 0 and sets 6, while any other state
    /// clears bit 2 and sets 3. For example, style 5 becomes 3 for state 1 and 6 for state 2. The
    /// new style is sent before the check state so the state applies to the updated style.
    /// </summary>
    internal static unsafe void SetCheckBoxState(CButton* button, int iCheck) {
        WindowHandle* hwnd = *(WindowHandle**)((nint)button + 32);
        uint style = (uint)(GetWindowLongW(hwnd, -16) & 65535);
        if (iCheck != 2) {
            style = style & 4294967291u | 3u;
        } else {
            style = style & 4294967294u | 6u;
        }
        SendMessageW(hwnd, 244u, style, 1);
        SendMessageW(hwnd, 241u, (uint)iCheck, 0);
    }

    /// <summary>
    /// The holder keeps the GCHandle as a 32-bit int, which is turned back into a handle here. The
    /// cast throws if the target is a different type and gives null for an empty handle.
    /// GetGridHandler and GetImage below follow the same pattern.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Srt.UndoManager GetUndoManager(UndoHandleHolder* holder) {
        System.IntPtr handlePtr = new System.IntPtr(*(int*)holder);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (Srt.UndoManager)handle.Target;
    }

    internal static unsafe int FormViewAccHitTest(CFormView* view, int xLeft, int yTop, tagVARIANT* pvarChild) {
        return WndAccHitTest((CWnd*)view, xLeft, yTop, pvarChild);
    }

    internal static unsafe int FormViewAccLocation(CFormView* view, int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight, tagVARIANT varChild) {
        return WndAccLocation((CWnd*)view, varChild, pxLeft, pyTop, pcxWidth, pcyHeight);
    }

    internal static unsafe int FormViewGetAccName(CFormView* view, tagVARIANT varChild, char** pszName) {
        return WndGetAccName((CWnd*)view, varChild, pszName);
    }

    internal static unsafe int FormViewGetAccChild(CFormView* view, tagVARIANT varChild, IDispatch** ppdispChild) {
        return WndGetAccChild((CWnd*)view, varChild, ppdispChild);
    }

    internal static unsafe int FormViewGetAccChildCount(CFormView* view, int* pcountChildren) {
        *pcountChildren = WndGetAccChildCount((CWnd*)view);
        return 0;
    }

    internal static unsafe CWnd* GetFocusWnd() {
        return WindowFromHandle(GetFocus());
    }

    internal static unsafe CWnd* FindParentOfType(CRuntimeClass* pCls, CWnd* pWnd) {
        CWnd* parent = WindowFromHandle(GetParent(*(WindowHandle**)((nint)pWnd + 32)));
        while (parent != null) {
            if (IsKindOf((CObject*)parent, pCls) != 0) {
                return parent;
            }
            parent = WindowFromHandle(GetParent(*(WindowHandle**)((nint)parent + 32)));
        }
        return null;
    }

    internal static unsafe CRuntimeClass* PictureViewGetBaseClass() {
        return ViewGetThisClass();
    }

    internal static unsafe void PictureViewDoDataExchange(CPictureView* view, CDataExchange* pDX) {
    }

    internal static unsafe AFX_MSGMAP* PictureViewGetMessageMap(CPictureView* view) {
        return PictureViewGetThisMessageMap();
    }

    internal static unsafe void PictureViewOnUpdate(CPictureView* view, CView* pSender, int lHint, CObject* pHint) {
        if (lHint == 9) {
            InvalidateRect(*(WindowHandle**)((nint)view + 32), null, 1);
            UpdateWindow(*(WindowHandle**)((nint)view + 32));
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Srt.GridCtlHandler GetGridHandler(GridHandleHolder* holder) {
        System.IntPtr handlePtr = new System.IntPtr(*(int*)holder);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (Srt.GridCtlHandler)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Drawing.Image GetImage(ImageHandleHolder* holder) {
        System.IntPtr handlePtr = new System.IntPtr(*(int*)holder);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (System.Drawing.Image)handle.Target;
    }

    /// <summary>
    /// GCHandle is a struct, but setting Target updates the shared handle entry. The int in the
    /// holder therefore stays valid and now refers to t.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ImageHandleHolder* SetImage(ImageHandleHolder* holder, System.Drawing.Image t) {
        System.IntPtr handlePtr = new System.IntPtr(*(int*)holder);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Target = t;
        return holder;
    }

    /// <summary>
    /// The holder is zeroed after Free so it no longer keeps the freed handle value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeImageHandle(ImageHandleHolder* holder) {
        System.IntPtr handlePtr = new System.IntPtr(*(int*)holder);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// Allocates a normal handle with a null target. It must be paired with FreeImageHandle, or the
    /// handle entry stays allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe ImageHandleHolder* ImageHandleConstruct(ImageHandleHolder* holder) {
        System.IntPtr handlePtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)holder = (int)handlePtr;
        return holder;
    }

    internal static unsafe CRuntimeClass* ScriptOptionsDlgGetBaseClass() {
        return GetDialogRuntimeClass();
    }

    /// <summary>
    /// Exchanges the text members at offsets 168 and 172 with controls 1035 and 1036.
    /// </summary>
    internal static unsafe void ScriptOptionsDlgDoDataExchange(CScriptOptionsDlg* dialog, CDataExchange* pDX) {
        DDX_Text(pDX, 1035, (ATL.FileNameString*)((nint)dialog + 168));
        DDX_Text(pDX, 1036, (ATL.FileNameString*)((nint)dialog + 172));
    }

    /// <summary>
    /// Same guarded construction as NotesViewCreateObject, here with a 200-byte block.
    /// </summary>
    internal static unsafe CObject* ScriptViewCreateObject() {
        CScriptView* view = (CScriptView*)@new(200u);
        bool constructed = false;
        CScriptView* result;
        try {
            result = view != null ? ScriptViewConstruct(view) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                ___CxxCallUnwindDelDtor(&OperatorDelete, view);
            }
        }
        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* ScriptViewGetBaseClass() {
        return ScriptViewBaseGetThisClass();
    }

    internal static unsafe AFX_MSGMAP* ScriptViewGetMessageMap(CScriptView* view) {
        return ScriptViewGetThisMessageMap();
    }

    internal static unsafe AFX_MSGMAP* SplashWndGetMessageMap(CSplashWnd* splash) {
        return SplashWndGetThisMessageMap();
    }

    internal static void EnableSplashScreen(int bEnable) {
        splashScreenEnabled = bEnable;
    }

    /// <summary>
    /// Without a splash window every message passes through with 0. The message code is read at
    /// offset 4. For each code listed, the splash is hidden and 1 is returned, so the message is
    /// treated as consumed.
    /// </summary>
    internal static unsafe int SplashPreTranslateAppMessage(tagMSG* pMsg) {
        if (splashWindow == null) {
            return 0;
        }
        switch (*(uint*)((nint)pMsg + 4)) {
        case 256u:
        case 260u:
        case 513u:
        case 516u:
        case 519u:
        case 161u:
        case 164u:
        case 167u:
            HideSplashScreen(splashWindow);
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Default creation runs first, and -1 aborts window creation. The window is then centred and
    /// timer 1 is set to 750 ms, whose handler closes the splash.
    /// </summary>
    internal static unsafe int SplashWndOnCreate(CSplashWnd* splash, tagCREATESTRUCTW* lpCreateStruct) {
        if (DefaultWindowProc((CWnd*)splash) == -1) {
            return -1;
        }
        WndCenterWindow((CWnd*)splash, null);
        SetTimer(*(WindowHandle**)((nint)splash + 32), 1u, 750u, null);
        return 0;
    }

    /// <summary>
    /// nIDEvent is ignored, so any timer event hides the splash.
    /// </summary>
    internal static unsafe void SplashWndOnTimer(CSplashWnd* splash, uint nIDEvent) {
        HideSplashScreen(splash);
    }

    /// <summary>
    /// Works like LoadMenuResource but searches with resource type code 2 and attaches a bitmap
    /// handle.
    /// </summary>
    internal static unsafe int LoadBitmapResource(CBitmap* bitmap, uint nIDResource) {
        ushort resourceId = (ushort)nIDResource;
        return AttachGdiHandle((CGdiObject*)bitmap, LoadBitmapW(AfxFindResourceHandle((char*)resourceId, (char*)2), (char*)resourceId));
    }

    /// <summary>
    /// Both template destructors delegate straight to MultiDocTemplateDestroy.
    /// </summary>
    internal static unsafe void WelcomeDocTemplateDestroy(CWelcomeDocTemplate* template) {
        MultiDocTemplateDestroy((CMultiDocTemplate*)template);
    }

    internal static unsafe void SrtDocTemplateBaseDestroy(CSrtDocTemplateBase* template) {
        MultiDocTemplateDestroy((CMultiDocTemplate*)template);
    }
}
