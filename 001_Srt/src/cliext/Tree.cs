using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;
using System;

namespace cliext.impl
{
	/// <summary>
	/// Red-black tree node with the same layout and traversal rules as MapNode1: every tree has a
	/// head node, the only one with a container, whose _Parent is the root, _Left the smallest and
	/// _Right the largest entry; leaf links point at the head, which also marks the end position.
	/// </summary>
	internal class TreeNodeBase<TNode, TValue> : INode<TValue> where TNode : TreeNodeBase<TNode, TValue>
	{
		public IBidirectionalContainer<TValue> _Mycont;

		public TNode _Head;

		public TNode _Left;

		public TNode _Parent;

		public TNode _Right;

		public TValue _Myval;

		public sbyte _Color;

		public IBidirectionalContainer<TValue> container()
		{
			return _Head == null ? null : _Head._Mycont;
		}

		public bool is_head()
		{
			return _Mycont != null;
		}

		public TNode max_node()
		{
			TNode node = (TNode)this;
			while (!node._Right.is_head())
				node = node._Right;
			return node;
		}

		public TNode min_node()
		{
			TNode node = (TNode)this;
			while (!node._Left.is_head())
				node = node._Left;
			return node;
		}

		/// <summary>
		/// In-order successor; past the largest entry this is the head.
		/// </summary>
		public TNode next_node()
		{
			if (this == _Head || _Head == null)
				throw new InvalidOperationException();
			if (!_Right.is_head())
				return _Right.min_node();
			TNode node = (TNode)this;
			TNode parent = node._Parent;
			while (!parent.is_head() && node == parent._Right)
			{
				node = parent;
				parent = node._Parent;
			}
			return parent;
		}

		/// <summary>
		/// In-order predecessor; from the head this is the largest entry, and there is none before
		/// the smallest.
		/// </summary>
		public TNode prev_node()
		{
			if (_Head == null)
				throw new InvalidOperationException();
			if (is_head())
				return _Right;
			if (!_Left.is_head())
				return _Left.max_node();
			TNode node = (TNode)this;
			TNode parent = node._Parent;
			while (!parent.is_head() && node == parent._Left)
			{
				node = parent;
				parent = node._Parent;
			}
			if (parent.is_head())
				throw new InvalidOperationException();
			return parent;
		}

		public ref TValue _Value
		{
			get
			{
				if (this != _Head && _Head != null)
					return ref _Myval;
				throw new InvalidOperationException();
			}
		}

		INode<TValue> INode<TValue>.next_node()
		{
			return next_node();
		}

		INode<TValue> INode<TValue>.prev_node()
		{
			return prev_node();
		}
	}

	internal class CellNode : TreeNodeBase<CellNode, int>
	{
	}

	/// <summary>
	/// Set of ints kept as a red-black tree: each value at most once, walked in ascending order.
	/// </summary>
	internal class CellContainer : IBidirectionalContainer<int>
	{
		private const sbyte _Red = 0;

		private const sbyte _Black = 1;

		internal CellNode _Myhead;

		internal int _Mysize;

		public CellContainer()
		{
			_Myhead = new CellNode();
			_Myhead._Mycont = this;
			_Myhead._Head = _Myhead;
			_Myhead._Left = _Myhead;
			_Myhead._Parent = _Myhead;
			_Myhead._Right = _Myhead;
			_Myhead._Color = _Black;
		}

		public CellIterator make_iterator(CellNode _Node)
		{
			return new CellIterator(_Node);
		}

		public CellIterator begin()
		{
			return make_iterator(_Myhead._Left);
		}

		public CellIterator end()
		{
			return make_iterator(_Myhead);
		}

		public ReverseCellIterator rbegin()
		{
			return new ReverseCellIterator(end());
		}

		public ReverseCellIterator rend()
		{
			return new ReverseCellIterator(begin());
		}

		/// <summary>
		/// Adds _Val unless it is already there. _Result gets the position of the value and true
		/// when it was added.
		/// </summary>
		public void insert(ref GenericPair<CellIterator, bool> _Result, int _Val)
		{
			CellNode parent = _Myhead;
			CellNode node = _Myhead._Parent;
			while (!node.is_head())
			{
				if (_Val == node._Myval)
				{
					_Result = new GenericPair<CellIterator, bool>(make_iterator(node), false);
					return;
				}
				parent = node;
				node = _Val < node._Myval ? node._Left : node._Right;
			}
			CellNode added = new CellNode();
			added._Head = _Myhead;
			added._Left = _Myhead;
			added._Right = _Myhead;
			added._Parent = parent;
			added._Myval = _Val;
			added._Color = _Red;
			if (parent.is_head())
			{
				_Myhead._Parent = added;
				_Myhead._Left = added;
				_Myhead._Right = added;
			}
			else if (_Val < parent._Myval)
			{
				parent._Left = added;
				if (parent == _Myhead._Left)
					_Myhead._Left = added;
			}
			else
			{
				parent._Right = added;
				if (parent == _Myhead._Right)
					_Myhead._Right = added;
			}
			_Mysize++;
			_Rebalance(added);
			_Result = new GenericPair<CellIterator, bool>(make_iterator(added), true);
		}

		/// <summary>
		/// Drops every entry; the nodes are left to the garbage collector.
		/// </summary>
		public void clear()
		{
			_Myhead._Parent = _Myhead;
			_Myhead._Left = _Myhead;
			_Myhead._Right = _Myhead;
			_Mysize = 0;
		}

		/// <summary>
		/// Restores the red-black rules after a red leaf was added. The head is black, so the loop
		/// stops at the root.
		/// </summary>
		private void _Rebalance(CellNode _Node)
		{
			while (_Node._Parent._Color == _Red)
			{
				CellNode parent = _Node._Parent;
				CellNode grand = parent._Parent;
				bool bLeft = parent == grand._Left;
				CellNode uncle = bLeft ? grand._Right : grand._Left;
				if (uncle._Color == _Red)
				{
					parent._Color = _Black;
					uncle._Color = _Black;
					grand._Color = _Red;
					_Node = grand;
					continue;
				}
				if (_Node == (bLeft ? parent._Right : parent._Left))
				{
					_Node = parent;
					_Rotate(_Node, bLeft);
					parent = _Node._Parent;
				}
				parent._Color = _Black;
				grand._Color = _Red;
				_Rotate(grand, !bLeft);
			}
			_Myhead._Parent._Color = _Black;
		}

		/// <summary>
		/// Rotates left (the right child rises) when bLeft is true, else right.
		/// </summary>
		private void _Rotate(CellNode _Node, bool bLeft)
		{
			CellNode child = bLeft ? _Node._Right : _Node._Left;
			CellNode inner = bLeft ? child._Left : child._Right;
			if (bLeft)
				_Node._Right = inner;
			else
				_Node._Left = inner;
			if (!inner.is_head())
				inner._Parent = _Node;
			child._Parent = _Node._Parent;
			if (_Node == _Myhead._Parent)
				_Myhead._Parent = child;
			else if (_Node == _Node._Parent._Left)
				_Node._Parent._Left = child;
			else
				_Node._Parent._Right = child;
			if (bLeft)
				child._Left = _Node;
			else
				child._Right = _Node;
			_Node._Parent = child;
		}
	}
}

namespace cliext
{
	/// <summary>
	/// Node of a map from PrimaryKey to int, the node type behind MapIterator.
	/// </summary>
	internal class TreeNode : impl.TreeNodeBase<TreeNode, GenericPair<PrimaryKey, int>>
	{
	}

	/// <summary>
	/// Position in a CellContainer; copies share the node and never own it.
	/// </summary>
	internal struct CellIterator
	{
		internal impl.CellNode _Mynode;

		public CellIterator(impl.CellNode _Node)
		{
			_Mynode = _Node;
		}

		public bool equal_to(ref CellIterator _Right)
		{
			return _Mynode == _Right._Mynode;
		}

		public static CellIterator op_Increment(ref CellIterator _Left)
		{
			_Left._Mynode = _Left._Mynode.next_node();
			return _Left;
		}
	}

	/// <summary>
	/// Walks a CellContainer from the largest value down. It refers to the value just before the
	/// position it holds, so rbegin holds the end position and rend the first entry.
	/// </summary>
	internal struct ReverseCellIterator
	{
		internal CellIterator _Mybase;

		public ReverseCellIterator(CellIterator _Base)
		{
			_Mybase = _Base;
		}

		public ref int get_ref()
		{
			return ref _Mybase._Mynode.prev_node()._Value;
		}

		public void next()
		{
			_Mybase._Mynode = _Mybase._Mynode.prev_node();
		}

		public bool op_Equality(ref ReverseCellIterator _Right)
		{
			return _Mybase.equal_to(ref _Right._Mybase);
		}
	}

	/// <summary>
	/// Set of row indices: each index once, ascending from begin() and descending from rbegin().
	/// </summary>
	internal class RowIndexCollection : impl.CellContainer, IDisposable
	{
		public void Dispose()
		{
			clear();
		}
	}
}
