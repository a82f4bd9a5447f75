using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Implemented by the window whose handle a GridCtlHandler gets as hWndSink: PostMessageW hands it
/// the messages posted to that handle (1058 rows added, wParam = table; 1059 right click; 1060
/// Shift+F10; 1061 Apps key).
/// </summary>
internal interface IMessageSink
{
    void OnPostedMessage(uint msg, uint wParam, int lParam);
}

internal partial class Module1
{
    /// <summary>
    /// The strings the editor shows by id.
    /// </summary>
    private static readonly Dictionary<int, string> StringTable = new Dictionary<int, string>
    {
        { 172, "A column named \"{0}\" already exists." },
        { 186, "Some cells of this row have errors." },
        { 230, "Some of the selected cells could not take the value." },
    };

    internal static string Str(int id)
    {
        return StringTable[id];
    }

    internal static string Format(int id, string arg)
    {
        return string.Format(Str(id), arg);
    }

    /// <summary>
    /// Widens a float read from a file to the double of its shortest decimal form, so 0.1f gives
    /// 0.1 and not 0.10000000149011612.
    /// </summary>
    internal static double ToDouble(float f)
    {
        return double.Parse(f.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
    }

    internal static double eyo(float f) => ToDouble(f);

    /// <summary>
    /// Queues the message for the window with that handle, which gets it on its own thread through
    /// IMessageSink. Returns 0 when no such window implements IMessageSink.
    /// </summary>
    internal static unsafe int PostMessageW(WindowHandle* hWnd, uint Msg, uint wParam, int lParam)
    {
        IMessageSink sink = Control.FromHandle((IntPtr)hWnd) as IMessageSink;
        if (sink == null)
            return 0;
        ((Control)sink).BeginInvoke(new Action(() => sink.OnPostedMessage(Msg, wParam, lParam)));
        return 1;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Srt.SrtDbBase GetProperties(SrtProperties* holder)
    {
        System.IntPtr handlePtr = new System.IntPtr(*(int*)holder);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (Srt.SrtDbBase)handle.Target;
    }

    /// <summary>
    /// Default ordering of the string sets (StringKeyComparer): ordinal, so it never depends on
    /// the culture.
    /// </summary>
    internal static bool fbb(string _Left, string _Right)
    {
        return string.CompareOrdinal(_Left, _Right) < 0;
    }

    /// <summary>
    /// Insertion sort for the short ranges of IntroSortRange. A value below the first one moves
    /// the whole prefix up one place; any other value moves down until the one before it is not
    /// greater, which the first value guarantees.
    /// </summary>
    internal static void eyz(cliext.SortIterator _First, cliext.SortIterator _Last, Srt.PropertySorter _Pred)
    {
        if (_First.equal_to(ref _Last))
            return;
        cliext.SortIterator _Next = _First;
        for (_Next = cliext.SortIterator.op_Increment(ref _Next); !_Next.equal_to(ref _Last); _Next = cliext.SortIterator.op_Increment(ref _Next))
        {
            Srt.PropertySorter.PosPtr _Val = _Next.get_ref();
            if (_Pred.op_FunctionCall(ref _Val, ref _First.get_ref()))
            {
                Module1.CopyBackward(_First, _Next, cliext.SortIterator.op_Addition(ref _Next, 1));
                _First.get_ref() = _Val;
            }
            else
            {
                cliext.SortIterator _Hole = _Next;
                cliext.SortIterator _Prev = cliext.SortIterator.op_Subtraction(ref _Hole, 1);
                while (_Pred.op_FunctionCall(ref _Val, ref _Prev.get_ref()))
                {
                    _Hole.get_ref() = _Prev.get_ref();
                    _Hole = _Prev;
                    _Prev = cliext.SortIterator.op_Decrement(ref _Prev);
                }
                _Hole.get_ref() = _Val;
            }
        }
    }
}
