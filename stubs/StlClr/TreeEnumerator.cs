// Stands in for the STL/CLR assembly Microsoft.VisualC.STLCLR (TreeEnumerator of namespace
// Microsoft.VisualC.StlClr), with only the members the editor uses.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualC.StlClr.Generic;

namespace Microsoft.VisualC.StlClr
{
    /// <summary>
    /// Walks the nodes of a tree in order, from the first node given up to the head node.
    /// </summary>
    public class TreeEnumerator<TKey, TValue> : IEnumerator<TValue>
    {
        private INode<TValue> _Myfirst;
        private INode<TValue> _Mynext;
        private INode<TValue> _Mycur;

        public TreeEnumerator(INode<TValue> _First)
        {
            _Myfirst = _First;
            Reset();
        }

        public TValue Current
        {
            get
            {
                if (_Mycur == null)
                    throw new InvalidOperationException();
                return _Mycur._Value;
            }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            if (_Mynext == null || _Mynext.is_head())
            {
                _Mycur = null;
                return false;
            }
            _Mycur = _Mynext;
            _Mynext = _Mynext.next_node();
            return true;
        }

        public void Reset()
        {
            _Mynext = _Myfirst;
            _Mycur = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
