using Microsoft.VisualC.StlClr.Generic;
using System;
using System.Runtime.CompilerServices;

namespace cliext
{
    /// <summary>
    /// Unchecked random-access iterator over the PosPtr entries of a ContainerImpl, used by the
    /// sort. Like PosPtrIterator it is a container and an offset, but it does no range checks, so
    /// the sort may form the positions it needs without a check per step.
    /// </summary>
    internal struct SortIterator : IRandomAccessIterator<Srt.PropertySorter.PosPtr>
    {
        internal impl.ContainerImpl _Mycont;

        internal int _Myoffset;

        public SortIterator(impl.ContainerImpl _Cont, int _Offset)
        {
            _Mycont = _Cont;
            _Myoffset = _Offset;
        }

        public int get_bias()
        {
            return _Myoffset;
        }

        public object get_node()
        {
            return null;
        }

        public bool valid()
        {
            return _Mycont != null;
        }

        public object container()
        {
            return _Mycont;
        }

        public void next()
        {
            _Myoffset++;
        }

        public void prev()
        {
            _Myoffset--;
        }

        public int move(int _Offset)
        {
            _Myoffset += _Offset;
            return _Myoffset;
        }

        public bool equal_to(ref SortIterator _Right)
        {
            return _Myoffset == _Right._Myoffset;
        }

        public bool equal_to(IInputIterator<Srt.PropertySorter.PosPtr> _Right)
        {
            return _Myoffset == _Right.get_bias();
        }

        public bool less_than(ref SortIterator _Right)
        {
            return _Myoffset < _Right._Myoffset;
        }

        public bool less_than(IRandomAccessIterator<Srt.PropertySorter.PosPtr> _Right)
        {
            return _Myoffset < _Right.get_bias();
        }

        /// <summary>
        /// Signed gap from _Right to this iterator: positive when this one is the later.
        /// </summary>
        public int distance(IRandomAccessIterator<Srt.PropertySorter.PosPtr> _Right)
        {
            return _Myoffset - _Right.get_bias();
        }

        public ref Srt.PropertySorter.PosPtr get_ref()
        {
            return ref _Mycont.at(_Myoffset);
        }

        public ref Srt.PropertySorter.PosPtr get_cref()
        {
            return ref _Mycont.at(_Myoffset);
        }

        /// <summary>
        /// The four operators below work on a copy, except the increment and decrement, which
        /// move the iterator passed by reference and return its new state.
        /// </summary>
        [SpecialName]
        public static SortIterator op_Addition(ref SortIterator _Left, int _Right)
        {
            return new SortIterator(_Left._Mycont, _Left._Myoffset + _Right);
        }

        [SpecialName]
        public static SortIterator op_Subtraction(ref SortIterator _Left, int _Right)
        {
            return new SortIterator(_Left._Mycont, _Left._Myoffset - _Right);
        }

        [SpecialName]
        public static SortIterator op_Increment(ref SortIterator _Left)
        {
            _Left._Myoffset++;
            return _Left;
        }

        [SpecialName]
        public static SortIterator op_Decrement(ref SortIterator _Left)
        {
            _Left._Myoffset--;
            return _Left;
        }
    }
}

namespace cliext.impl
{
    /// <summary>
    /// Vector of PosPtr entries that the sort reorders in place.
    /// </summary>
    internal class ContainerImpl : IRandomAccessContainer<Srt.PropertySorter.PosPtr>
    {
        internal Srt.PropertySorter.PosPtr[] _Myarray;

        internal int _Mysize;

        public ContainerImpl(int _Count)
        {
            _Myarray = new Srt.PropertySorter.PosPtr[_Count];
            _Mysize = _Count;
        }

        public ref Srt.PropertySorter.PosPtr at(int _Pos)
        {
            if (_Pos < 0 || _Mysize <= _Pos)
                throw new ArgumentOutOfRangeException("_Pos");
            return ref _Myarray[_Pos];
        }

        public PosPtrIterator begin()
        {
            return new PosPtrIterator(this, 0);
        }

        public PosPtrIterator end()
        {
            return new PosPtrIterator(this, _Mysize);
        }
    }
}
