/*
 * Random-access iterator over PosPtr elements of an impl.ContainerImpl, identified only by that
 * container object and an integer offset. Each move (next, prev, move, addition and the indexer)
 * computes a new offset and checks that it lies between 0 and the container's _Mysize inclusive,
 * throwing InvalidOperationException otherwise, so the one-past-the-end position is reachable.
 * Comparisons and distance need both iterators to share the same non-null container and throw
 * ArgumentException if they do not. Element access goes through the container's at method and
 * returns a reference into it, so writes through get_ref or the indexer change the stored element.
 * The explicit interface members forward to the public ones, so code typed against
 * IRandomAccessIterator gets the same checks.
 */
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;
using System;
using System.CodeDom;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace cliext
{
    /// <summary>
    /// As a struct it is copied on assignment; the indexer and op_Addition rely on this to move a
    /// copy without disturbing the original.
    /// </summary>
    internal struct PosPtrIterator : IRandomAccessIterator<Srt.PropertySorter.PosPtr>
    {
        /// <summary>
        /// Container the offset refers to. When it is null, valid returns false and every
        /// comparison throws ArgumentException.
        /// </summary>
        internal impl.ContainerImpl _Mycont;

        /// <summary>
        /// Position counted from the container start. The value equal to _Mysize marks the end
        /// position.
        /// </summary>
        internal int _Myoffset;

        /// <summary>
        /// Takes the container and bias of a general ContainerRandomAccessIterator. The cast throws
        /// InvalidCastException if that iterator's container is not an impl.ContainerImpl.
        /// </summary>
        public PosPtrIterator(ContainerRandomAccessIterator<Srt.PropertySorter.PosPtr> _Right)
        {
            _Mycont = (impl.ContainerImpl)_Right.container();
            _Myoffset = _Right.get_bias();
        }

        public PosPtrIterator(impl.ContainerImpl _Cont, int _Offset)
        {
            _Mycont = _Cont;
            _Myoffset = _Offset;
        }

        /// <summary>
        /// Writes a new ContainerRandomAccessIterator with the same container and offset into the
        /// caller's variable, the reverse of the first constructor.
        /// </summary>
        [SpecialName]
        public void op_Implicit(ref ContainerRandomAccessIterator<Srt.PropertySorter.PosPtr> iterator)
        {
            iterator = new ContainerRandomAccessIterator<Srt.PropertySorter.PosPtr>(_Mycont, _Myoffset);
        }

        public int get_bias()
        {
            return _Myoffset;
        }

        /// <summary>
        /// No node is kept for this position-based iterator. The interface equal_to requires the
        /// other side to report this same null.
        /// </summary>
        public object get_node()
        {
            return null;
        }

        /// <summary>
        /// Example: with _Mysize 3, offsets 0 through 3 are valid while -1 and 4 are not. A null
        /// container is invalid whatever the offset.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool valid()
        {
            int result;
            impl.ContainerImpl cont = _Mycont;
            int offset;
            if (cont != null)
            {
                offset = _Myoffset;
                if (0 <= offset && offset <= cont._Mysize)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                if ((byte)result != 0)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
            }
            else
            {
                result = 0;
            }

            return (byte)result != 0;
        }

        public object container()
        {
            return _Mycont;
        }

        /// <summary>
        /// The range check runs before the offset is stored, so a failing call leaves the iterator
        /// where it was. For example, from offset 3 in a container of size 3 the new offset 4 fails
        /// and throws.
        /// </summary>
        public void next()
        {
            int inRange;
            int offset;
            int newOffset;
            impl.ContainerImpl cont = _Mycont;
            newOffset = _Myoffset + 1;
            offset = newOffset;
            if (0 <= offset && offset <= cont._Mysize)
            {
                inRange = 1;
            }
            else
            {
                inRange = 0;
            }
            if ((byte)inRange == 0)
            {
                throw new InvalidOperationException();
            }
            _Myoffset = newOffset;
        }

        /// <summary>
        /// Iterators over different containers, or with a null container, cannot be compared, and
        /// this throws instead of returning false. Because node is null here, the outcome depends
        /// only on the two offsets.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool equal_to(ref PosPtrIterator _Right)
        {
            int result;
            impl.ContainerImpl cont = _Mycont;
            if (cont != null && cont == _Right._Mycont)
            {
                if (_Myoffset == _Right._Myoffset)
                {
                    object node = null;
                    if (null == node)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                else
                {
                    result = 0;
                }

                return (byte)result != 0;
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// The other iterator must also report a null node, so one that keeps nodes never compares
        /// equal, even at the same bias.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool equal_to(IInputIterator<Srt.PropertySorter.PosPtr> _Right)
        {
            int result;
            impl.ContainerImpl cont = _Mycont;
            if (cont != null && cont == _Right.container())
            {
                if (_Myoffset == _Right.get_bias() && null == _Right.get_node())
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }

                return (byte)result != 0;
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Same access as get_ref: both return a writable reference from the container's at method
        /// at the current offset, with no range check of their own.
        /// </summary>
        public ref Srt.PropertySorter.PosPtr get_cref()
        {
            impl.ContainerImpl cont = _Mycont;
            int offset = _Myoffset;
            return ref cont.at(offset);
        }

        public ref Srt.PropertySorter.PosPtr get_ref()
        {
            impl.ContainerImpl cont = _Mycont;
            int offset = _Myoffset;
            return ref cont.at(offset);
        }

        /// <summary>
        /// Mirror of next. From offset 0 the new offset -1 fails the check and throws, leaving the
        /// iterator at 0.
        /// </summary>
        public void prev()
        {
            int inRange;
            int offset;
            int newOffset;
            impl.ContainerImpl cont = _Mycont;
            newOffset = _Myoffset - 1;
            offset = newOffset;
            if (0 <= offset && offset <= cont._Mysize)
            {
                inRange = 1;
            }
            else
            {
                inRange = 0;
            }
            if ((byte)inRange == 0)
            {
                throw new InvalidOperationException();
            }
            _Myoffset = newOffset;
        }

        /// <summary>
        /// Returns the new offset, not the distance moved. Example: at offset 2 in a container of
        /// size 5, move(3) gives 5 and succeeds, while move(4) gives 6 and throws.
        /// </summary>
        public int move(int _Offset)
        {
            int result;
            int offset = result = _Myoffset + _Offset;
            int inRange;
            impl.ContainerImpl cont = _Mycont;
            if (0 <= offset && offset <= cont._Mysize)
            {
                inRange = 1;
            }
            else
            {
                inRange = 0;
            }
            if ((byte)inRange == 0)
            {
                throw new InvalidOperationException();
            }
            _Myoffset = result;
            return result;
        }

        /// <summary>
        /// Signed difference, this offset minus _Right's bias. Offsets 5 and 2 give 3, and swapping
        /// them gives -3.
        /// </summary>
        public int distance(IRandomAccessIterator<Srt.PropertySorter.PosPtr> _Right)
        {
            int result;
            impl.ContainerImpl cont = _Mycont;
            if (cont != null && cont == _Right.container())
            {
                result = _Myoffset - _Right.get_bias();
            }
            else
            {
                throw new ArgumentException();
            }
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool less_than(IRandomAccessIterator<Srt.PropertySorter.PosPtr> _Right)
        {
            int result;
            impl.ContainerImpl cont = _Mycont;
            if (cont != null && cont == _Right.container())
            {
                result = ((_Myoffset < _Right.get_bias()) ? 1 : 0);
            }
            else
            {
                throw new ArgumentException();
            }
            return (byte)result != 0;
        }

        /// <summary>
        /// Yields a writable reference to the current element, just as get_ref does.
        /// </summary>
        [SpecialName]
        public static ref Srt.PropertySorter.PosPtr op_PointerDereference(ref PosPtrIterator _Left)
        {
            return ref _Left.get_ref();
        }

        /// <summary>
        /// _Left is passed by ref, so the caller's iterator advances, and the returned copy already
        /// holds the advanced position, as in a prefix increment.
        /// </summary>
        [SpecialName]
        public static PosPtrIterator op_Increment(ref PosPtrIterator _Left)
        {
            _Left.next();
            return _Left;
        }

        /// <summary>
        /// Both operators inherit equal_to's ArgumentException for iterators over different or null
        /// containers.
        /// </summary>
        [SpecialName]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool op_Equality(ref PosPtrIterator _Right)
        {
            return equal_to(ref _Right);
        }

        [SpecialName]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool op_Inequality(ref PosPtrIterator _Right)
        {
            return !equal_to(ref _Right);
        }

        /// <summary>
        /// Moves a copy, so _Left keeps its position. The range check happens in move and throws
        /// for any result outside 0 to _Mysize.
        /// </summary>
        [SpecialName]
        public static PosPtrIterator op_Addition(ref PosPtrIterator _Left, int _Right)
        {
            PosPtrIterator it = _Left;
            it.move(_Right);
            return it;
        }

        /// <summary>
        /// Reads or writes the element _Pos places away without moving this iterator, because the
        /// move is done on a copy. A negative _Pos reaches earlier elements as long as the result
        /// stays in range.
        /// </summary>
        public Srt.PropertySorter.PosPtr this[int _Pos]
        {
            get
            {
                PosPtrIterator it = this;
                it.move(_Pos);
                PosPtrIterator moved = it;
                return moved.get_ref();
            }
            set
            {
                PosPtrIterator it = this;
                it.move(_Pos);
                PosPtrIterator moved = it;
                moved.get_ref() = value;
            }
        }

        /// <summary>
        /// The explicit interface members from here on forward to the public members of the same
        /// name, so the same range checks and exceptions apply when the struct is used through its
        /// interfaces.
        /// </summary>
        int IBaseIterator<Srt.PropertySorter.PosPtr>.get_bias()
        {
            return _Myoffset;
        }

        object IBaseIterator<Srt.PropertySorter.PosPtr>.get_node()
        {
            return null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool IBaseIterator<Srt.PropertySorter.PosPtr>.valid()
        {
            return valid();
        }

        object IBaseIterator<Srt.PropertySorter.PosPtr>.container()
        {
            return _Mycont;
        }

        void IBaseIterator<Srt.PropertySorter.PosPtr>.next()
        {
            next();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool IInputIterator<Srt.PropertySorter.PosPtr>.equal_to(IInputIterator<Srt.PropertySorter.PosPtr> _Right)
        {
            return equal_to(_Right);
        }

        ref Srt.PropertySorter.PosPtr IInputIterator<Srt.PropertySorter.PosPtr>.get_cref()
        {
            return ref get_cref();
        }

        ref Srt.PropertySorter.PosPtr IOutputIterator<Srt.PropertySorter.PosPtr>.get_ref()
        {
            return ref get_ref();
        }

        void IBidirectionalIterator<Srt.PropertySorter.PosPtr>.prev()
        {
            prev();
        }

        int IRandomAccessIterator<Srt.PropertySorter.PosPtr>.move(int _Offset)
        {
            return move(_Offset);
        }

        int IRandomAccessIterator<Srt.PropertySorter.PosPtr>.distance(IRandomAccessIterator<Srt.PropertySorter.PosPtr> _Right)
        {
            return distance(_Right);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool IRandomAccessIterator<Srt.PropertySorter.PosPtr>.less_than(IRandomAccessIterator<Srt.PropertySorter.PosPtr> _Right)
        {
            return less_than(_Right);
        }
    }
}
