/*
 * Supplies native helper routines for an MFC application, in three groups. The first group covers
 * the application object's lifecycle: creation, release, exit and message pre-translation. The
 * second is an ATL-style wide-to-ANSI converter. Its buffer record holds a pointer at offset 0 and
 * a 128-byte inline buffer at offset 4, and AllocConvertBuffer, FreeIfHeap and FreeConvertBuffer
 * decide between the inline buffer and the heap. The third is an introsort over PosPtr elements:
 * SortRange starts IntroSortRange, which partitions through PickPivot and SortThree and falls back
 * to BuildHeap, HeapSortRange, PopHeap, AdjustHeap and PushHeap. Tree-node, SAFEARRAY, BSTR and
 * VARIANT release helpers round out the file.
 */
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

using cliext;
using NativeInterop;
using Srt;

internal partial class Module1
{
    /// <summary>
    /// Both template release routines cast their argument to CMultiDocTemplate* and pass it to the
    /// same destroy routine, so each depends on the object being usable through that pointer.
    /// </summary>
    internal unsafe static void ReleaseDocTemplate(CSrtDocTemplate* a)
    {
	    MultiDocTemplateDestroy((CMultiDocTemplate*)(a));
    }
    
    internal unsafe static void ReleaseSecondDocTemplate(CSrt2DocTemplate* a)
    {
	    MultiDocTemplateDestroy((CMultiDocTemplate*)(a));
    }
    
    internal unsafe static void ReleaseApp(CSrtApp* a)
    {
	    ggy((CWinAppEx*)(a));
    }
    
    internal unsafe static CObject* CreateApp()
    {
	    // Reserves a raw 312-byte block and hands it to ewd; the result is null if the block
	    // itself could not be obtained.
	    CSrtApp* app = (CSrtApp*)(@new(312u));
	    bool constructed = false;
	    CSrtApp* result;
	    try
	    {
		    if (app != null)
		    {
			    result = Module1.ewd(app);
		    }
		    else
		    {
			    result = null;
		    }
		    // The flag is set only after ewd returns, so if ewd throws, the finally block frees
		    // the raw block rather than leaking it.
		    constructed = true;
	    }
	    finally
	    {
		    if (!constructed)
		    {
			    OperatorDelete((void*)app);
		    }
	    }
	    return (CObject*)(result);
    }
    
    internal unsafe static CRuntimeClass* GetRuntimeClass()
    {
	    return Module1.ggx();
    }
    
    /// <summary>
    /// The argument is ignored: the same map pointer from ewc is returned for every application
    /// object.
    /// </summary>
    internal unsafe static AFX_MSGMAP* GetMessageMap(CSrtApp* a)
    {
	    return Module1.ewc();
    }
    
    internal unsafe static void ReleaseDocManager(CSrtDocManager* a)
    {
	    Module1.ggf((CDocManager*)(a));
    }
    
    internal unsafe static int ExitInstance(CSrtApp* a)
    {
	    // fqh runs before gge so that its work is done before the base exit routine's return code
	    // is produced.
	    Module1.fqh();
	    return Module1.gge((CWinAppEx*)(a));
    }
    
    internal unsafe static void PreLoadState(CSrtApp* a)
    {
    }
    
    internal unsafe static void SaveAllModified(CSrtApp* a)
    {
    }
    
    internal unsafe static int PreTranslateMessage(CSrtApp* a, tagMSG* pMsg)
    {
	    // When SplashPreTranslateAppMessage reports the message as handled, it is consumed here and the base
	    // pre-translation is skipped.
	    if (Module1.SplashPreTranslateAppMessage(pMsg) != 0)
	    {
		    return 1;
	    }
	    // Messages not consumed above fall through to gfx, whose result is returned unchanged.
	    return Module1.gfx((CWinThread*)(a), pMsg);
    }
    
    /// <summary>
    /// The attribute lets exception handling see corrupted-state exceptions such as access
    /// violations raised while gfr runs; this method itself only returns gfr's result.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
	internal unsafe static int RunApp(CSrtApp* a)
    {
	    return Module1.gfr((CWinApp*)(a));
    }
    
    internal unsafe static void OnAppCleanup(CWinAppEx* a)
    {
    }
    
    internal unsafe static int HandleWndProcException(CWinAppEx* a, CWnd* A_0)
    {
	    // Reports zero for every window, whatever exception is pending.
	    return 0;
    }
    
    internal unsafe static uint GetIdleTimeout(CWinApp* a)
    {
	    // A fixed 5000 is returned for every application instance.
	    return 5000;
    }
    
    internal unsafe static void* GetRegistryKey(CWinApp* a)
    {
	    return null;
    }
    
    internal unsafe static uint GetProfileFlags(CWinApp* a)
    {
	    return 0;
    }
    
    /// <summary>
    /// Each flag reader reads the int at byte offset 172 and returns the masked bit itself, not 0
    /// or 1. For example, with a word of 0x24, IsFlag32Set returns 0x20, IsFlag4Set returns 4 and
    /// IsFlag1Set returns 0.
    /// </summary>
    internal unsafe static int IsFlag32Set(CWinApp* a)
    {
	    return *((int*)((byte*)(a) + 172)) & 0x20;
    }
    
    internal unsafe static int IsFlag16Set(CWinApp* a)
    {
	    return *((int*)((byte*)(a) + 172)) & 0x10;
    }
    
    internal unsafe static int IsFlag8Set(CWinApp* a)
    {
	    return *((int*)((byte*)(a) + 172)) & 0x8;
    }
    
    internal unsafe static int IsFlag4Set(CWinApp* a)
    {
	    return *((int*)((byte*)(a) + 172)) & 0x4;
    }
    
    internal unsafe static int IsFlag2Set(CWinApp* a)
    {
	    return *((int*)((byte*)(a) + 172)) & 0x2;
    }
    
    internal unsafe static int IsFlag1Set(CWinApp* a)
    {
	    return *((int*)((byte*)(a) + 172)) & 0x1;
    }
    
    internal unsafe static void CloseRegKey(ATL.CRegKey* a)
    {
	    uint keyHandle;
	    // The first int of the record holds the key handle, and zero means no key is open.
	    keyHandle = (uint)(*((int*)(a)));
	    if (keyHandle != 0)
	    {
		    // The handle is zeroed after closing, so a second call skips RegCloseKey; the int at
		    // offset 4 is cleared whether or not a key was open.
		    RegCloseKey(keyHandle);
		    *((int*)(a)) = 0;
	    }
	    *((int*)((byte*)(a) + 4)) = 0;
    }
    
    /// <summary>
    /// Writes thirteen consecutive ints with fixed starting values and returns the same pointer, so
    /// the call can be used where a constructed object is expected.
    /// </summary>
    internal unsafe static CMFCToolTipInfo* InitToolTipInfo(CMFCToolTipInfo* a)
    {
	    *((int*)(a)) = 0;
	    *((int*)((byte*)(a) + 4)) = 1;
	    *((int*)((byte*)(a) + 8)) = 1;
	    *((int*)((byte*)(a) + 12)) = 0;
	    *((int*)((byte*)(a) + 16)) = 1;
	    *((int*)((byte*)(a) + 20)) = 1;
	    *((int*)((byte*)(a) + 24)) = 0;
	    *((int*)((byte*)(a) + 28)) = 200;
	    *((int*)((byte*)(a) + 32)) = -1;
	    *((int*)((byte*)(a) + 36)) = -1;
	    *((int*)((byte*)(a) + 40)) = -1;
	    *((int*)((byte*)(a) + 44)) = -1;
	    *((int*)((byte*)(a) + 48)) = -1;
	    return a;
    }
    
    internal unsafe static void FreeConvertBuffer(ATL.mr* a)
    {
	    sbyte* buffer;
	    // The record's first field is the active buffer; it equals the address at offset 4 when
	    // the inline buffer is in use.
	    buffer = *((sbyte**)(a));
	    // Only a heap buffer is freed; the inline buffer lives inside the record and must not
	    // reach free.
	    if (buffer != (sbyte*)((byte*)(a) + 4))
	    {
		    free((void*)buffer);
	    }
    }
    
    internal static cliext.SortIterator ConvertIterator(cliext.PosPtrIterator _Iter)
    {
	    // The new iterator shares the source's container and offset, so both denote the same
	    // position.
	    cliext.SortIterator _Tmp = default(cliext.SortIterator);
	    cliext.impl.ContainerImpl container;
	    container = (cliext.impl.ContainerImpl)(object)(_Iter._Mycont);
	    _Tmp._Mycont = container;
	    _Tmp._Myoffset = _Iter._Myoffset;
	    return _Tmp;
    }
    
    internal static void SortRange(cliext.SortIterator _First, cliext.SortIterator _Last, Srt.PropertySorter _Pred)
    {
	    int _Dist;
	    Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr> first;
	    Srt.PropertySorter predicate;
	    predicate = new Srt.PropertySorter(_Pred);
	    first = (Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First);
	    // The element count also serves as the starting depth budget for IntroSortRange; for
	    // example, 100 elements start with a budget of 100.
	    _Dist = _Last.distance(first);
	    Module1.IntroSortRange(_First, _Last, _Dist, predicate);
    }
    
    internal unsafe static void FreeIfHeap(sbyte* pBuff, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
	    // free is called only when the buffer is not the caller's fixed buffer, mirroring
	    // FreeConvertBuffer.
	    if (pBuff != pszFixedBuffer)
	    {
		    free((void*)pBuff);
	    }
    }
    
    internal unsafe static void ConvertWideToAnsi(ATL.mr* a, char* psz, uint nConvertCodePage)
    {
	    int length;
	    int size;
	    char* end;
	    // A null source leaves a null buffer pointer and performs no conversion.
	    if (psz == null)
	    {
		    *((int*)(a)) = 0;
	    }
	    else
	    {
		    end = psz;
		    if (*((short*)(psz)) != 0)
		    {
			    do
			    {
				    // Steps one UTF-16 unit (two bytes) at a time until the terminating zero unit.
				    end = (char*)((byte*)(end) + 2);
			    } while (*((short*)(end)) != 0);
		    }
		    // The byte distance shifted right by one gives the character count, and the +1
		    // includes the terminator so the output is terminated too. For "abc", end lies 6 bytes
		    // past psz, giving 3 + 1 = 4.
		    length = (int)((byte*)(end) - (byte*)(psz) >> 1) + 1;
		    // Allows four output bytes per input unit as the first attempt; for "abc" that is 16
		    // bytes, which fits the 128-byte inline buffer.
		    size = length << 2;
		    Module1.AllocConvertBuffer((sbyte**)(a), size, (sbyte*)((byte*)(a) + 4), 128);
		    if (Module1.WideCharToMultiByte(nConvertCodePage, 0u, psz, length, *((sbyte**)(a)), size, null, null) == 0)
		    {
			    bool converted = false;
			    // Only error 0x7A leads to a retry: a null output buffer with size 0 asks
			    // WideCharToMultiByte for the exact byte count, and the buffer is resized to it.
			    if (Module1.GetLastError() == 0x7A)
			    {
				    size = Module1.WideCharToMultiByte(nConvertCodePage, 0u, psz, length, null, 0, null, null);
				    Module1.AllocConvertBuffer((sbyte**)(a), size, (sbyte*)((byte*)(a) + 4), 128);
				    converted = Module1.WideCharToMultiByte(nConvertCodePage, 0u, psz, length, *((sbyte**)(a)), size, null, null) != 0;
			    }
			    if (!converted)
			    {
				    // On any remaining failure, a heap buffer is released before ThrowLastError
				    // raises, so no allocation survives the exception.
				    Module1.FreeIfHeap(*((sbyte**)(a)), (sbyte*)((byte*)(a) + 4), 128);
				    Module1.ThrowLastError();
			    }
		    }
	    }
    }
    
    internal static void IntroSortRange(cliext.SortIterator _First, cliext.SortIterator _Last, int _Ideal, Srt.PropertySorter _Pred)
    {
	    cliext.ValuePair _Pair = null;
	    int _Count;
	    _Count = _Last.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First));
	    // Partitioning continues only while more than 32 elements remain and budget is left;
	    // smaller ranges go to eyz below.
	    while (32 < _Count && 0 < _Ideal)
	    {
		    Module1.PartitionRange(ref _Pair, _First, _Last, new Srt.PropertySorter(_Pred));
		    // These two steps reduce the budget to three quarters, rounding down at each division:
		    // 100 becomes 50 and then 25 + 50 = 75, and 75 becomes 37 and then 18 + 37 = 55.
		    _Ideal = _Ideal / 2;
		    _Ideal = _Ideal / 2 + _Ideal;
		    int leftCount = _Pair.first.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First));
		    // The smaller side is handled by recursion and the larger side by the loop, which
		    // keeps recursion depth low on skewed partitions.
		    if (leftCount < _Last.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_Pair.second)))
		    {
			    Module1.IntroSortRange(_First, _Pair.first, _Ideal, new Srt.PropertySorter(_Pred));
			    _First = _Pair.second;
		    }
		    else
		    {
			    Module1.IntroSortRange(_Pair.second, _Last, _Ideal, new Srt.PropertySorter(_Pred));
			    _Last = _Pair.first;
		    }
		    _Count = _Last.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First));
	    }
	    // If the budget ran out while more than 32 elements remain, the range is heap-sorted,
	    // which bounds the worst case; BuildHeap must run before HeapSortRange.
	    if (32 < _Count)
	    {
		    Module1.BuildHeap(_First, _Last, new Srt.PropertySorter(_Pred));
		    Module1.HeapSortRange(_First, _Last, new Srt.PropertySorter(_Pred));
	    }
	    else if (1 < _Count)
	    {
		    // Ranges of 2 to 32 elements go to eyz; ranges of 0 or 1 need no work.
		    Module1.eyz(_First, _Last, new Srt.PropertySorter(_Pred));
	    }
    }
    
    internal unsafe static void AllocConvertBuffer(sbyte** ppBuff, int nLength, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
	    sbyte* current;
	    // A null pointer slot, a negative length or a null fixed buffer each raise the same
	    // HRESULT before any memory is touched.
	    if (ppBuff == null)
	    {
		    Module1.ThrowHResult(unchecked((int)2147942487u));
	    }
	    if (nLength < 0)
	    {
		    Module1.ThrowHResult(unchecked((int)2147942487u));
	    }
	    if (pszFixedBuffer == null)
	    {
		    Module1.ThrowHResult(unchecked((int)2147942487u));
	    }
	    current = *ppBuff;
	    // The current buffer is on the heap here, so it is either resized in place or released in
	    // favour of the fixed buffer.
	    if (current != pszFixedBuffer)
	    {
		    if (nLength > nFixedBufferLength)
		    {
			    sbyte* grown;
			    // _recalloc resizes the block and zero-fills any added bytes; the slot is updated
			    // only after success.
			    grown = (sbyte*)(Module1._recalloc(current, (uint)nLength, 1u));
			    if (grown == null)
			    {
				    Module1.ThrowHResult(unchecked((int)2147942414u));
			    }
			    *ppBuff = grown;
		    }
		    else
		    {
			    // A request that fits the fixed buffer moves back to it. For example, a 200-byte
			    // heap buffer followed by a 16-byte request is freed, and the inline 128 bytes are
			    // used again.
			    free((void*)current);
			    *ppBuff = pszFixedBuffer;
		    }
	    }
	    else if (nLength > nFixedBufferLength)
	    {
		    *ppBuff = (sbyte*)calloc((uint)nLength, 1u);
	    }
	    else
	    {
		    *ppBuff = pszFixedBuffer;
	    }
	    // Catches a failed calloc on the fixed-to-heap path; the other paths leave a non-null
	    // pointer.
	    if (*ppBuff == null)
	    {
		    Module1.ThrowHResult(unchecked((int)2147942414u));
	    }
    }
    
    internal static void PartitionRange(ref cliext.ValuePair _Pair, cliext.SortIterator _First, cliext.SortIterator _Last, Srt.PropertySorter _Pred)
    {
	    int _Count;
	    cliext.SortIterator _Mid;
	    cliext.SortIterator _Pfirst;
	    cliext.SortIterator _Plast;
	    cliext.SortIterator _Gfirst;
	    cliext.SortIterator _Glast;
	    cliext.SortIterator lastElement;
	    Srt.PropertySorter pivotPredicate;
	    _Count = _Last.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First));
	    // The middle position for the pivot is found by integer division; 100 elements give offset
	    // 50.
	    _Mid = cliext.SortIterator.op_Addition(ref _First, _Count / 2);
	    pivotPredicate = new Srt.PropertySorter(_Pred);
	    lastElement = cliext.SortIterator.op_Subtraction(ref _Last, 1);
	    // PickPivot receives the last element itself, not the end position, and leaves the chosen
	    // pivot at _Mid.
	    Module1.PickPivot(_First, _Mid, lastElement, pivotPredicate);
	    // [_Pfirst, _Plast) is the run of elements equivalent to the pivot, where equivalent means
	    // neither compares less than the other; it starts as the pivot alone.
	    _Pfirst = _Mid;
	    _Plast = cliext.SortIterator.op_Addition(ref _Pfirst, 1);
	    // Widens the run leftward over neighbours that are already equivalent, stopping at the
	    // first one that compares less or greater.
	    while (_First.less_than(ref _Pfirst))
	    {
		    cliext.SortIterator before = cliext.SortIterator.op_Subtraction(ref _Pfirst, 1);
		    if (_Pred.op_FunctionCall(ref before.get_ref(), ref _Pfirst.get_ref()))
		    {
			    break;
		    }
		    before = cliext.SortIterator.op_Subtraction(ref _Pfirst, 1);
		    if (_Pred.op_FunctionCall(ref _Pfirst.get_ref(), ref before.get_ref()))
		    {
			    break;
		    }
		    _Pfirst = cliext.SortIterator.op_Decrement(ref _Pfirst);
	    }
	    // Widens the run rightward in the same way.
	    while (_Plast.less_than(ref _Last))
	    {
		    if (_Pred.op_FunctionCall(ref _Plast.get_ref(), ref _Pfirst.get_ref()))
		    {
			    break;
		    }
		    if (_Pred.op_FunctionCall(ref _Pfirst.get_ref(), ref _Plast.get_ref()))
		    {
			    break;
		    }
		    _Plast = cliext.SortIterator.op_Increment(ref _Plast);
	    }
	    _Gfirst = _Plast;
	    _Glast = _Pfirst;
	    for (;;)
	    {
		    // _Gfirst scans right past elements greater than the pivot; equivalent ones are
		    // swapped onto the run's right end, and the scan stops on an element that is less.
		    while (_Gfirst.less_than(ref _Last))
		    {
			    if (!_Pred.op_FunctionCall(ref _Pfirst.get_ref(), ref _Gfirst.get_ref()))
			    {
				    if (_Pred.op_FunctionCall(ref _Gfirst.get_ref(), ref _Pfirst.get_ref()))
				    {
					    break;
				    }
				    cliext.SortIterator target = _Gfirst;
				    cliext.SortIterator source = _Plast;
				    _Plast = cliext.SortIterator.op_Increment(ref _Plast);
				    Module1.SwapElements(source, target);
			    }
			    _Gfirst = cliext.SortIterator.op_Increment(ref _Gfirst);
		    }
		    // _Glast scans left past elements less than the pivot; equivalent ones are swapped
		    // onto the run's left end, and the scan stops on an element that is greater.
		    while (_First.less_than(ref _Glast))
		    {
			    cliext.SortIterator before = cliext.SortIterator.op_Subtraction(ref _Glast, 1);
			    if (!_Pred.op_FunctionCall(ref before.get_ref(), ref _Pfirst.get_ref()))
			    {
				    before = cliext.SortIterator.op_Subtraction(ref _Glast, 1);
				    if (_Pred.op_FunctionCall(ref _Pfirst.get_ref(), ref before.get_ref()))
				    {
					    break;
				    }
				    cliext.SortIterator target = cliext.SortIterator.op_Subtraction(ref _Glast, 1);
				    _Pfirst = cliext.SortIterator.op_Decrement(ref _Pfirst);
				    Module1.SwapElements(_Pfirst, target);
			    }
			    _Glast = cliext.SortIterator.op_Decrement(ref _Glast);
		    }
		    // Both scans have reached their ends, so everything before the run is less and
		    // everything after it is greater.
		    if (_Glast.equal_to(ref _First) && _Gfirst.equal_to(ref _Last))
		    {
			    break;
		    }
		    // No greater element is left on the left side, so the run shifts one place right and
		    // the lesser element found at _Gfirst is moved to its left.
		    if (_Glast.equal_to(ref _First))
		    {
			    if (!_Plast.equal_to(ref _Gfirst))
			    {
				    Module1.SwapElements(_Pfirst, _Plast);
			    }
			    _Plast = cliext.SortIterator.op_Increment(ref _Plast);
			    cliext.SortIterator target = _Gfirst;
			    _Gfirst = cliext.SortIterator.op_Increment(ref _Gfirst);
			    cliext.SortIterator source = _Pfirst;
			    _Pfirst = cliext.SortIterator.op_Increment(ref _Pfirst);
			    Module1.SwapElements(source, target);
		    }
		    else if (_Gfirst.equal_to(ref _Last))
		    {
			    _Glast = cliext.SortIterator.op_Decrement(ref _Glast);
			    _Pfirst = cliext.SortIterator.op_Decrement(ref _Pfirst);
			    if (!_Glast.equal_to(ref _Pfirst))
			    {
				    Module1.SwapElements(_Glast, _Pfirst);
			    }
			    _Plast = cliext.SortIterator.op_Decrement(ref _Plast);
			    Module1.SwapElements(_Pfirst, _Plast);
		    }
		    else
		    {
			    // Each side holds one misplaced element, so the two are swapped and both scans
			    // advance.
			    _Glast = cliext.SortIterator.op_Decrement(ref _Glast);
			    cliext.SortIterator target = _Glast;
			    cliext.SortIterator source = _Gfirst;
			    _Gfirst = cliext.SortIterator.op_Increment(ref _Gfirst);
			    Module1.SwapElements(source, target);
		    }
	    }
	    // The returned pair bounds the equivalent run, which IntroSortRange leaves out of further
	    // sorting.
	    _Pair = new cliext.ValuePair(_Pfirst, _Plast);
    }
    
    internal static void BuildHeap(cliext.SortIterator _First, cliext.SortIterator _Last, Srt.PropertySorter _Pred)
    {
	    int _Count;
	    int _Off;
	    Srt.PropertySorter.PosPtr _Parent;
	    if (1 < _Last.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First)))
	    {
		    _Count = _Last.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First));
		    // Sifting starts at the last parent and works back to the root; for 10 elements the
		    // offsets are 4, 3, 2, 1 and then 0.
		    _Off = _Count / 2;
		    while (0 < _Off)
		    {
			    _Off = _Off - 1;
			    Srt.PropertySorter predicate = new Srt.PropertySorter(_Pred);
			    cliext.SortIterator position = cliext.SortIterator.op_Addition(ref _First, _Off);
			    // The value is read before AdjustHeap writes into that slot, because the slot
			    // becomes the hole.
			    _Parent = position.get_ref();
			    Module1.AdjustHeap(_First, _Off, _Count, _Parent, predicate);
		    }
	    }
    }
    
    internal static void HeapSortRange(cliext.SortIterator _First, cliext.SortIterator _Last, Srt.PropertySorter _Pred)
    {
	    // Expects a heap built by BuildHeap; each pass moves the current top into the last slot
	    // and shrinks the range by one.
	    while (1 < _Last.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First)))
	    {
		    Module1.PopHeapToEnd(_First, _Last, new Srt.PropertySorter(_Pred));
		    _Last = cliext.SortIterator.op_Decrement(ref _Last);
	    }
    }
    
    internal static void PickPivot(cliext.SortIterator _First, cliext.SortIterator _Mid, cliext.SortIterator _Last, Srt.PropertySorter _Pred)
    {
	    int _Step;
	    int _TwoSteps;
	    // Here _Last is the last element, so the distance is one less than the count. Above 40, a
	    // median of three medians is used; otherwise a single median of three.
	    if (40 < _Last.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First)))
	    {
		    // For 100 elements: distance 99, step (99 + 1) / 8 = 12. The triples are indexes (0,
		    // 12, 24), (38, 50, 62) and (75, 87, 99), and their medians (12, 50, 87) are ordered
		    // last, leaving the pivot at index 50.
		    _Step = (_Last.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First)) + 1) / 8;
		    Srt.PropertySorter firstPredicate = new Srt.PropertySorter(_Pred);
		    _TwoSteps = _Step * 2;
		    cliext.SortIterator firstHigh = cliext.SortIterator.op_Addition(ref _First, _TwoSteps);
		    cliext.SortIterator firstMid = cliext.SortIterator.op_Addition(ref _First, _Step);
		    Module1.SortThree(_First, firstMid, firstHigh, firstPredicate);
		    Srt.PropertySorter midPredicate = new Srt.PropertySorter(_Pred);
		    cliext.SortIterator midHigh = cliext.SortIterator.op_Addition(ref _Mid, _Step);
		    cliext.SortIterator midMid = _Mid;
		    Module1.SortThree(cliext.SortIterator.op_Subtraction(ref _Mid, _Step), midMid, midHigh, midPredicate);
		    Srt.PropertySorter lastPredicate = new Srt.PropertySorter(_Pred);
		    cliext.SortIterator lastHigh = _Last;
		    cliext.SortIterator lastMid = cliext.SortIterator.op_Subtraction(ref _Last, _Step);
		    Module1.SortThree(cliext.SortIterator.op_Subtraction(ref _Last, _TwoSteps), lastMid, lastHigh, lastPredicate);
		    Srt.PropertySorter finalPredicate = new Srt.PropertySorter(_Pred);
		    cliext.SortIterator finalHigh = cliext.SortIterator.op_Subtraction(ref _Last, _Step);
		    cliext.SortIterator finalMid = _Mid;
		    Module1.SortThree(cliext.SortIterator.op_Addition(ref _First, _Step), finalMid, finalHigh, finalPredicate);
	    }
	    else
	    {
		    Srt.PropertySorter predicate = new Srt.PropertySorter(_Pred);
		    Module1.SortThree(_First, _Mid, _Last, predicate);
	    }
    }
    
    internal static void SwapElements(cliext.SortIterator _Left, cliext.SortIterator _Right)
    {
	    // Swaps through references, so the two PosPtr values change places inside the container
	    // itself.
	    ref Srt.PropertySorter.PosPtr right = ref _Right.get_ref();
	    ref Srt.PropertySorter.PosPtr left = ref _Left.get_ref();
	    Srt.PropertySorter.PosPtr _Tmp = left;
	    left = right;
	    right = _Tmp;
    }
    
    internal static void AdjustHeap(cliext.SortIterator _First, int _Hole, int _Bottom, Srt.PropertySorter.PosPtr _Val, Srt.PropertySorter _Pred)
    {
	    int _Idx;
	    int _Top;
	    _Top = _Hole;
	    // _Idx always names the right child (2 * hole + 2), and the left child is _Idx - 1.
	    _Idx = _Hole * 2 + 2;
	    while (_Idx < _Bottom)
	    {
		    cliext.SortIterator left = cliext.SortIterator.op_Addition(ref _First, _Idx - 1);
		    cliext.SortIterator right = cliext.SortIterator.op_Addition(ref _First, _Idx);
		    // The left child is taken when the right compares less, so the hole moves down toward
		    // the larger child, as a max-heap requires.
		    if (_Pred.op_FunctionCall(ref right.get_ref(), ref left.get_ref()))
		    {
			    _Idx = _Idx - 1;
		    }
		    cliext.SortIterator child = cliext.SortIterator.op_Addition(ref _First, _Idx);
		    cliext.SortIterator hole = cliext.SortIterator.op_Addition(ref _First, _Hole);
		    hole.get_ref() = child.get_ref();
		    _Hole = _Idx;
		    _Idx = _Idx * 2 + 2;
	    }
	    // When _Idx equals _Bottom, the hole has only a left child at _Bottom - 1. For example,
	    // with hole 2 and bottom 6, element 5 moves up into slot 2.
	    if (_Idx == _Bottom)
	    {
		    cliext.SortIterator lastChild = cliext.SortIterator.op_Addition(ref _First, _Bottom - 1);
		    cliext.SortIterator hole = cliext.SortIterator.op_Addition(ref _First, _Hole);
		    hole.get_ref() = lastChild.get_ref();
		    _Hole = _Bottom - 1;
	    }
	    Srt.PropertySorter predicate = new Srt.PropertySorter(_Pred);
	    // The saved value is then sifted back up from the hole, never above _Top, to its final
	    // place.
	    Module1.PushHeap(_First, _Hole, _Top, _Val, predicate);
    }
    
    internal static void PopHeapToEnd(cliext.SortIterator _First, cliext.SortIterator _Last, Srt.PropertySorter _Pred)
    {
	    Srt.PropertySorter.PosPtr _Val;
	    if (1 < _Last.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First)))
	    {
		    Srt.PropertySorter predicate = new Srt.PropertySorter(_Pred);
		    cliext.SortIterator lastElement = cliext.SortIterator.op_Subtraction(ref _Last, 1);
		    // The last element is saved first, because PopHeap overwrites that slot with the
		    // current top.
		    _Val = lastElement.get_ref();
		    cliext.SortIterator dest = cliext.SortIterator.op_Subtraction(ref _Last, 1);
		    cliext.SortIterator end = cliext.SortIterator.op_Subtraction(ref _Last, 1);
		    // The heap is rebuilt over one fewer element, since _Last - 1 is passed as its end.
		    Module1.PopHeap(_First, end, dest, _Val, predicate);
	    }
    }
    
    internal static cliext.SortIterator CopyBackward(cliext.SortIterator _First, cliext.SortIterator _Last, cliext.SortIterator _Dest)
    {
	    // Copies from the back, so a destination overlapping the source further right is read
	    // before being overwritten; the result is the start of the written range.
	    while (!_First.equal_to(ref _Last))
	    {
		    _Last = cliext.SortIterator.op_Decrement(ref _Last);
		    _Dest = cliext.SortIterator.op_Decrement(ref _Dest);
		    _Dest.get_ref() = _Last.get_ref();
	    }
	    return _Dest;
    }
    
    internal static void SortThree(cliext.SortIterator _First, cliext.SortIterator _Mid, cliext.SortIterator _Last, Srt.PropertySorter _Pred)
    {
	    // Three compare-and-swap steps leave the three positions in order, with the median at
	    // _Mid. For values 3, 1, 2: the first swap gives 1, 3, 2; the second gives 1, 2, 3; and
	    // the third makes no change.
	    if (_Pred.op_FunctionCall(ref _Mid.get_ref(), ref _First.get_ref()))
	    {
		    Module1.SwapElements(_Mid, _First);
	    }
	    if (_Pred.op_FunctionCall(ref _Last.get_ref(), ref _Mid.get_ref()))
	    {
		    Module1.SwapElements(_Last, _Mid);
	    }
	    if (_Pred.op_FunctionCall(ref _Mid.get_ref(), ref _First.get_ref()))
	    {
		    Module1.SwapElements(_Mid, _First);
	    }
    }
    
    internal static void PushHeap(cliext.SortIterator _First, int _Hole, int _Top, Srt.PropertySorter.PosPtr _Val, Srt.PropertySorter _Pred)
    {
	    int _Idx;
	    // The parent of slot h is (h - 1) / 2; for example, slot 5's parent is 2 and slot 2's
	    // parent is 0.
	    _Idx = (_Hole - 1) / 2;
	    while (_Top < _Hole)
	    {
		    cliext.SortIterator parent = cliext.SortIterator.op_Addition(ref _First, _Idx);
		    // Parents that compare less than _Val move down into the hole; the climb stops at the
		    // first parent that is not less, or at _Top.
		    if (!_Pred.op_FunctionCall(ref parent.get_ref(), ref _Val))
		    {
			    break;
		    }
		    cliext.SortIterator source = cliext.SortIterator.op_Addition(ref _First, _Idx);
		    cliext.SortIterator hole = cliext.SortIterator.op_Addition(ref _First, _Hole);
		    hole.get_ref() = source.get_ref();
		    _Hole = _Idx;
		    _Idx = (_Idx - 1) / 2;
	    }
	    cliext.SortIterator target = cliext.SortIterator.op_Addition(ref _First, _Hole);
	    target.get_ref() = _Val;
    }
    
    internal static void PopHeap(cliext.SortIterator _First, cliext.SortIterator _Last, cliext.SortIterator _Dest, Srt.PropertySorter.PosPtr _Val, Srt.PropertySorter _Pred)
    {
	    int _Count;
	    // The top element goes to _Dest before AdjustHeap reuses slot 0 as its hole.
	    _Dest.get_ref() = _First.get_ref();
	    Srt.PropertySorter predicate = new Srt.PropertySorter(_Pred);
	    _Count = _Last.distance((Microsoft.VisualC.StlClr.Generic.IRandomAccessIterator<Srt.PropertySorter.PosPtr>)(object)(_First));
	    Module1.AdjustHeap(_First, 0, _Count, _Val, predicate);
    }
    
    internal static bool LessThanLy(ProfMatKey _Left, ProfMatKey _Right)
    {
	    // These four wrappers forward to each key type's op_LessThan, so ordering is defined by
	    // the key types themselves.
	    return _Left.op_LessThan(_Right);
    }
    
    internal static bool LessThanMd(PrimaryKey _Left, PrimaryKey _Right)
    {
	    return _Left.op_LessThan(_Right);
    }
    
    internal static bool LessThanLv(MaterialKey _Left, MaterialKey _Right)
    {
	    return _Left.op_LessThan(_Right);
    }
    
    internal static bool LessThanLu(MapKey _Left, MapKey _Right)
    {
	    return _Left.op_LessThan(_Right);
    }
    
    internal unsafe static BstrHandle* InitBstrFromString(BstrHandle* a, char* s)
    {
	    // A 12-byte block holds the string pointer at offset 0, a zero at offset 4 and a 1 at
	    // offset 8.
	    BstrHandle.Data_t* data = (BstrHandle.Data_t*)(@new(12u));
	    bool constructed = false;
	    BstrHandle.Data_t* result;
	    try
	    {
		    if (data != null)
		    {
			    *((int*)((byte*)(data) + 4)) = 0;
			    *((int*)((byte*)(data) + 8)) = 1;
			    char* bstr = SysAllocString(s);
			    *((char**)(data)) = bstr;
			    // A null s is accepted and leaves a null string; only a non-null source that
			    // yields no allocation raises an error, and the finally block then deletes the
			    // block.
			    if (bstr == null && s != null)
			    {
				    _com_issue_error(unchecked((int)2147942414u));
			    }
			    result = data;
		    }
		    else
		    {
			    result = null;
		    }
		    constructed = true;
	    }
	    finally
	    {
		    if (!constructed)
		    {
			    delete((void*)data, 12u);
		    }
	    }
	    *((BstrHandle.Data_t**)(a)) = result;
	    // The result is written into a before the check, so a failed block allocation leaves a
	    // null pointer there when the error is raised.
	    if (result == null)
	    {
		    _com_issue_error(unchecked((int)2147942414u));
	    }
	    return a;
    }
    
    internal unsafe static void ClearSequence(NativeInterop.mu* a)
    {
	    // These three wrappers forward to the matching destroy routine with the same pointer, with
	    // only a pointer cast where needed.
	    Module1.DestroyTree((NativeInterop.mx*)(a));
    }
    
    internal unsafe static void ClearSafeArrayVariant(mz* a)
    {
	    Module1.UnlockAndDestroySafeArray(a);
    }
    
    internal unsafe static void ClearSafeArrayRef(na* a)
    {
	    Module1.UnlockAndDestroySafeArrayCopy(a);
    }
    
    internal unsafe static void DestroyTree(NativeInterop.mx* a)
    {
	    // fac runs before the block at offset 0 is deleted, so it can still reach that block while
	    // it works.
	    Module1.fac((NativeInterop.ni*)(a), (NativeInterop.nl*)(a));
	    delete(*((void**)(a)), 8u);
    }
    
    internal unsafe static void UnlockAndDestroySafeArray(mz* a)
    {
	    // The byte at offset 5 marks locked data; it is cleared after unlocking so a repeated call
	    // does not unlock twice.
	    if (*((byte*)((byte*)(a) + 5)) != 0)
	    {
		    uint lockedArray = (uint)(*((int*)(a)));
		    if (lockedArray != 0)
		    {
			    SafeArrayUnaccessData(lockedArray);
		    }
		    *((sbyte*)((byte*)(a) + 5)) = 0;
	    }
	    // Unlocking comes first because SafeArrayDestroy refuses a locked array; the byte at
	    // offset 4 marks an array this record owns.
	    if (*((byte*)((byte*)(a) + 4)) != 0)
	    {
		    uint ownedArray = (uint)(*((int*)(a)));
		    if (ownedArray != 0)
		    {
			    SafeArrayDestroy(ownedArray);
		    }
	    }
    }
    
    internal unsafe static void UnlockAndDestroySafeArrayCopy(na* a)
    {
	    // Same layout and order as UnlockAndDestroySafeArray: unlock if flagged at offset 5, then
	    // destroy if owned per offset 4.
	    if (*((byte*)((byte*)(a) + 5)) != 0)
	    {
		    uint lockedArray = (uint)(*((int*)(a)));
		    if (lockedArray != 0)
		    {
			    SafeArrayUnaccessData(lockedArray);
		    }
		    *((sbyte*)((byte*)(a) + 5)) = 0;
	    }
	    if (*((byte*)((byte*)(a) + 4)) != 0)
	    {
		    uint ownedArray = (uint)(*((int*)(a)));
		    if (ownedArray != 0)
		    {
			    SafeArrayDestroy(ownedArray);
		    }
	    }
    }
    
    internal unsafe static NativeInterop.nk* InitNode(NativeInterop.nk* a, NativeInterop.nh* _Pnode, NativeInterop.ni* _Plist)
    {
	    *((int*)(a)) = 0;
	    *((int*)((byte*)(a) + 4)) = 0;
	    *((NativeInterop.nh**)((byte*)(a) + 8)) = _Pnode;
	    // The first int is copied from the list's first int, or stays zero when no list is given.
	    if (_Plist != null)
	    {
		    *((int*)(a)) = *((int*)(_Plist));
	    }
	    else
	    {
		    *((int*)(a)) = 0;
	    }
	    return a;
    }
    
    internal unsafe static NativeInterop.mx* InitMap(NativeInterop.mx* a, NativeInterop.nm* _Parg)
    {
	    *((int*)(a)) = 0;
	    *((int*)((byte*)(a) + 4)) = 0;
	    *((int*)((byte*)(a) + 8)) = 0;
	    // All three fields are zeroed before fap runs, so fap starts from an empty record.
	    Module1.fap(a);
	    return a;
    }
    
    internal unsafe static bool IsKeyAboveBound(NativeInterop.mx* a, NativeInterop.nh* _Bound, NativeInterop.mv* _Keyval)
    {
	    // The byte at offset 13 is 1 on head nodes, so the result is false for a head node;
	    // otherwise it is true when the key is not less than the node's pair at offset 16.
	    return *((sbyte*)((byte*)(_Bound) + 13)) == 0 && !Module1.IsLessPair(_Keyval, (NativeInterop.mv*)((byte*)(_Bound) + 16));
    }
    
    internal unsafe static void DestroyTreeNodes(NativeInterop.ni* a, NativeInterop.nl* _Al, NativeInterop.nh* _Rootnode)
    {
	    // Recursion descends into the link at offset 8 while the loop follows the link at offset
	    // 0, freeing each node after its subtree; it stops at a node marked at offset 13.
	    while (*((sbyte*)((byte*)(_Rootnode) + 13)) == 0)
	    {
		    Module1.DestroyTreeNodes(a, _Al, *((NativeInterop.nh**)((byte*)(_Rootnode) + 8)));
		    NativeInterop.nh* node = _Rootnode;
		    _Rootnode = *((NativeInterop.nh**)(_Rootnode));
		    Module1.far(_Al, node);
	    }
    }
    
    internal unsafe static void DestroyNodeList(NativeInterop.nq* a)
    {
	    Module1.FreeHeadNode((NativeInterop.np*)(a));
    }
    
    internal unsafe static NativeInterop.nh* CreateHeadNode(NativeInterop.nl* _Al)
    {
	    // A single 24-byte node whose three links all point to itself stands for an empty tree.
	    NativeInterop.nh* node = Module1.AllocateNodes(_Al, 1u);
	    *((NativeInterop.nh**)(node)) = node;
	    *((NativeInterop.nh**)((byte*)(node) + 4)) = node;
	    *((NativeInterop.nh**)((byte*)(node) + 8)) = node;
	    *((sbyte*)((byte*)(node) + 12)) = 1;
	    *((sbyte*)((byte*)(node) + 13)) = 1;
	    return node;
    }
    
    internal unsafe static void FreeHeadNode(NativeInterop.np* a)
    {
	    // The node pointer at offset 4 is deleted with size 24, the size of one node from
	    // AllocateNodes, and only when it is non-null.
	    void* nodes = *((void**)((byte*)(a) + 4));
	    if (nodes != null)
	    {
		    delete(nodes, 24u);
	    }
    }
    
    internal unsafe static uint GetMaxSize(NativeInterop.mx* a)
    {
	    // Returns the same limit AllocateNodes enforces, so any count this reports can be
	    // allocated without overflow.
	    return 178956970u;
    }
    
    internal unsafe static bool IsLessPair(NativeInterop.mv* _Left, NativeInterop.mv* _Right)
    {
	    // Pairs are compared lexicographically: the strings at offset 0 decide first, and
	    // ("a","z") is less than ("b","a").
	    if (Module1.CompareFileName((ATL.FileNameString*)(_Left), Module1.GetFileNameChars((ATL.FileNameStringRef*)(_Right))) < 0)
	    {
		    return true;
	    }
	    if (Module1.CompareFileName((ATL.FileNameString*)(_Right), Module1.GetFileNameChars((ATL.FileNameStringRef*)(_Left))) < 0)
	    {
		    return false;
	    }
	    // Only when the first strings are equivalent do the strings at offset 4 decide, so
	    // ("a","b") is less than ("a","c").
	    return Module1.CompareFileName((ATL.FileNameString*)((byte*)(_Left) + 4), Module1.GetFileNameChars((ATL.FileNameStringRef*)((byte*)(_Right) + 4))) < 0;
    }
    
    internal unsafe static NativeInterop.nh* AllocateNodes(NativeInterop.nl* a, uint _Count)
    {
	    // 178956970 is the largest count for which count times 24 bytes fits in 32 bits. Larger
	    // counts go to ThrowBadAlloc before the multiplication could overflow.
	    if (_Count > 178956970u)
	    {
		    Module1.ThrowBadAlloc();
	    }
	    uint size = _Count * 24u;
	    void* memory;
	    // A zero count yields null without allocating. Requests of 4096 bytes or more go to
	    // AllocateLargeBlock: 200 nodes need 4800 bytes and take that path, while one node (24
	    // bytes) uses @new.
	    if (size == 0u)
	    {
		    memory = null;
	    }
	    else if (size >= 4096u)
	    {
		    memory = Module1.AllocateLargeBlock(size);
	    }
	    else
	    {
		    memory = @new(size);
	    }
	    return (NativeInterop.nh*)(memory);
    }
    
    internal unsafe static void ClearVariant(_variant_t* a)
    {
	    // VariantClear releases whatever the variant holds and leaves it empty.
	    VariantClear((tagVARIANT*)(a));
    }
}
