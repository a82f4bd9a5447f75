/*
 * Supplies the iterator, tree nodes, enumerators and value helpers behind several STL/CLR maps
 * over the program's key types. A node counts as the head when its _Mycont is set, and every other
 * node reaches the container through its _Head link. Traversal treats a link to the head as the
 * end of a branch. MapIterator moves between nodes with next_node and prev_node, and only compares
 * iterators that belong to the same container. The enumerators turn each stored GenericPair into a
 * KeyValuePair, the ValueReleaser classes dispose keys that implement IDisposable, and
 * StringKeyComparer holds a string ordering predicate.
 */
using cliext;
using cliext.impl;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace cliext
{
	/// <summary>
	/// Bidirectional iterator that holds a single TreeNode position and reads and moves through
	/// that node.
	/// </summary>
	internal struct MapIterator : IBidirectionalIterator<GenericPair<PrimaryKey, int>>
	{
		/// <summary>
		/// A null node makes container() return null, so valid() is false. next and prev would fail
		/// on it because they dereference the node.
		/// </summary>
		internal TreeNode _Mynode;
		
		/// <summary>
		/// The cast throws InvalidCastException when the generic iterator's node is not a TreeNode.
		/// </summary>
		public MapIterator(ContainerBidirectionalIterator<GenericPair<PrimaryKey, int>> _Right)
		{
			this._Mynode = (TreeNode)_Right.get_node();
		}
		
		public MapIterator(TreeNode _Node)
		{
			this._Mynode = _Node;
		}
		
		[SpecialName]
		public void op_Implicit(ref ContainerBidirectionalIterator<GenericPair<PrimaryKey, int>> a)
		{
			// Writes a generic iterator over the same node into a, so that generic algorithms can
			// use this position.
			a = new ContainerBidirectionalIterator<GenericPair<PrimaryKey, int>>(this._Mynode);
		}
		
		/// <summary>
		/// The bias is fixed at 0, and the interface overload of equal_to requires the other side's
		/// bias to be 0 as well.
		/// </summary>
		public int get_bias()
		{
			return 0;
		}
		
		public object get_node()
		{
			return this._Mynode;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public bool valid()
		{
			return this.container() != null;
		}
		
		public object container()
		{
			TreeNode _Mynode = this._Mynode;
			object result;
			if (_Mynode == null)
			{
				result = null;
			}
			else
			{
				result = _Mynode.container();
			}
			return result;
		}
		
		public void next()
		{
			this._Mynode = this._Mynode.next_node();
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public bool equal_to(ref MapIterator _Right)
		{
			// Comparing an unattached iterator, or iterators from two different containers, throws
			// ArgumentException rather than returning false.
			if (this.container() != null && this.container() == _Right.container())
			{
				return this._Mynode == _Right._Mynode;
			}
			throw new ArgumentException();
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public bool equal_to(IInputIterator<GenericPair<PrimaryKey, int>> _Right)
		{
			if (this.container() != null && this.container() == _Right.container())
			{
				// A match needs both the same node and a zero bias. For example, an iterator on
				// the same node with bias 1 compares unequal.
				return 0 == _Right.get_bias() && this._Mynode == _Right.get_node();
			}
			throw new ArgumentException();
		}
		
		/// <summary>
		/// get_cref and get_ref both return a writable reference to the node's pair, so writing
		/// through either one changes the stored value.
		/// </summary>
		public ref GenericPair<PrimaryKey, int> get_cref()
		{
			return ref this._Mynode._Value;
		}
		
		public ref GenericPair<PrimaryKey, int> get_ref()
		{
			return ref this._Mynode._Value;
		}
		
		public void prev()
		{
			this._Mynode = this._Mynode.prev_node();
		}
		
		[SpecialName]
		public static ref GenericPair<PrimaryKey, int> op_MemberSelection(ref MapIterator _Left)
		{
			return ref _Left._Mynode._Value;
		}

		[SpecialName]
		public static MapIterator op_Increment(ref MapIterator _Left)
		{
			// Advances the caller's iterator in place. The return value is a copy of the iterator
			// after it has moved.
			_Left._Mynode = _Left._Mynode.next_node();
			return _Left;
		}

		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Equality(ref MapIterator _Right)
		{
			return this.equal_to(ref _Right);
		}
		
		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Inequality(ref MapIterator _Right)
		{
			return !this.equal_to(ref _Right);
		}
		
		/// <summary>
		/// The explicit interface members below repeat the public members so that the struct can be
		/// used through the STL/CLR iterator interfaces.
		/// </summary>
		int IBaseIterator<GenericPair<PrimaryKey, int>>.get_bias()
		{
			return 0;
		}
		
		object IBaseIterator<GenericPair<PrimaryKey, int>>.get_node()
		{
			return this._Mynode;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		bool IBaseIterator<GenericPair<PrimaryKey, int>>.valid()
		{
			return this.container() != null;
		}
		
		object IBaseIterator<GenericPair<PrimaryKey, int>>.container()
		{
			return this.container();
		}
		
		void IBaseIterator<GenericPair<PrimaryKey, int>>.next()
		{
			this._Mynode = this._Mynode.next_node();
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		bool IInputIterator<GenericPair<PrimaryKey, int>>.equal_to(IInputIterator<GenericPair<PrimaryKey, int>> _Right)
		{
			return this.equal_to(_Right);
		}
		
		ref GenericPair<PrimaryKey, int> IInputIterator<GenericPair<PrimaryKey, int>>.get_cref()
		{
			return ref this._Mynode._Value;
		}
		
		ref GenericPair<PrimaryKey, int> IOutputIterator<GenericPair<PrimaryKey, int>>.get_ref()
		{
			return ref this._Mynode._Value;
		}
		
		void IBidirectionalIterator<GenericPair<PrimaryKey, int>>.prev()
		{
			this._Mynode = this._Mynode.prev_node();
		}
	}
}
namespace cliext.impl
{
	/// <summary>
	/// Adapts the tree enumerator so that it yields KeyValuePair values built from the stored
	/// GenericPair entries.
	/// </summary>
	internal class MapEnumerator1 : TreeEnumerator<PrimaryKey, GenericPair<PrimaryKey, int>>, IEnumerator<KeyValuePair<PrimaryKey, int>>
	{
		public MapEnumerator1(INode<GenericPair<PrimaryKey, int>> _First)
			: base(_First)
		{
		}
		
		public virtual KeyValuePair<PrimaryKey, int> Current
		{
			get
			{
				GenericPair<PrimaryKey, int> genericPair = base.Current;
				// Copies first and second into a new pair, so changing the result does not touch
				// the tree. The setter throws because values are read-only here.
				KeyValuePair<PrimaryKey, int> result = new KeyValuePair<PrimaryKey, int>(genericPair.first, genericPair.second);
				// Keeps the enumerator reachable until the pair has been built from base.Current.
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				throw new InvalidOperationException();
			}
		}
		
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				base.Dispose(true);
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
	/// <summary>
	/// Tree node for MaterialKey pairs. The head node, marked by a non-null _Mycont, closes every
	/// branch and serves as the end position.
	/// </summary>
	internal class MapNode1 : INode<GenericPair<MaterialKey, int>>
	{
		/// <summary>
		/// Only the head sets this field; the constructors leave it null. is_head depends on that.
		/// </summary>
		public IBidirectionalContainer<GenericPair<MaterialKey, int>> _Mycont;
		
		/// <summary>
		/// Points to the shared head. A null value marks a node that is not attached to a tree, and
		/// next_node, prev_node and _Value all throw for such a node.
		/// </summary>
		public MapNode1 _Head;
		
		/// <summary>
		/// A child link that points to the head stands for a missing child.
		/// </summary>
		public MapNode1 _Left;
		
		public MapNode1 _Parent;
		
		public MapNode1 _Right;
		
		public GenericPair<MaterialKey, int> _Myval;
		
		public sbyte _Color;
		
		public MapNode1(MapNode1 _Larg, MapNode1 _Parg, MapNode1 _Rarg, MapNode1 _Harg, GenericPair<MaterialKey, int> _Val, sbyte _Carg)
			: base()
		{
			// A new node starts with a null _Mycont, so it is never treated as the head.
			this._Mycont = null;
			this._Head = _Harg;
			this._Left = _Larg;
			this._Parent = _Parg;
			this._Right = _Rarg;
			this._Myval = _Val;
			this._Color = _Carg;
		}
		
		public MapNode1()
			: base()
		{
		}
		
		public IBidirectionalContainer<GenericPair<MaterialKey, int>> container()
		{
			// Reads the container from the head, giving null for a detached node.
			MapNode1 head = this._Head;
			IBidirectionalContainer<GenericPair<MaterialKey, int>> result;
			if (head == null)
			{
				result = null;
			}
			else
			{
				result = head._Mycont;
			}
			return result;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public bool is_head()
		{
			return this._Mycont != null;
		}
		
		/// <summary>
		/// Follows right links until the next one is the head, which gives the largest entry in
		/// this subtree. It needs every link to be non-null.
		/// </summary>
		public MapNode1 max_node()
		{
			MapNode1 node = this;
			while (!node._Right.is_head())
			{
				node = node._Right;
			}
			GC.KeepAlive(this);
			return node;
		}
		
		/// <summary>
		/// Follows left links in the same way to reach the smallest entry in this subtree.
		/// </summary>
		public MapNode1 min_node()
		{
			MapNode1 node = this;
			while (!node._Left.is_head())
			{
				node = node._Left;
			}
			GC.KeepAlive(this);
			return node;
		}
		
		/// <summary>
		/// In-order successor. It throws when called on the head or on a detached node.
		/// </summary>
		public MapNode1 next_node()
		{
			MapNode1 head = this._Head;
			if (this == head || head == null)
			{
				throw new InvalidOperationException();
			}
			// With a right subtree, the successor is that subtree's leftmost node.
			if (!this._Right.is_head())
			{
				MapNode1 leftmost = this._Right.min_node();
				GC.KeepAlive(this);
				return leftmost;
			}
			MapNode1 node = this;
			MapNode1 parent = node._Parent;
			// Otherwise it climbs while the node is a right child. For keys 1, 2, 3 with 2 as the
			// root, next of 1 stops at once and returns 2. Next of 3 climbs past 2 and reaches the
			// head, which is returned as the end.
			while (!parent.is_head() && node == parent._Right)
			{
				node = parent;
				parent = node._Parent;
			}
			GC.KeepAlive(this);
			return parent;
		}
		
		/// <summary>
		/// In-order predecessor, mirroring next_node with left and right swapped.
		/// </summary>
		public MapNode1 prev_node()
		{
			if (this._Head == null)
			{
				throw new InvalidOperationException();
			}
			// From the head it returns the head's _Right link, so stepping back from the end lands
			// there.
			if (this.is_head())
			{
				return this._Right;
			}
			if (!this._Left.is_head())
			{
				MapNode1 rightmost = this._Left.max_node();
				GC.KeepAlive(this);
				return rightmost;
			}
			MapNode1 node = this;
			MapNode1 parent = node._Parent;
			while (!parent.is_head() && node == parent._Left)
			{
				node = parent;
				parent = node._Parent;
			}
			// Unlike next_node, reaching the head here throws, so stepping before the first entry
			// is an error. In the 1, 2, 3 tree, prev of 1 climbs past 2 to the head and throws.
			if (parent.is_head())
			{
				throw new InvalidOperationException();
			}
			GC.KeepAlive(this);
			return parent;
		}
		
		/// <summary>
		/// Returns a writable reference to the pair. It throws for the head and for detached nodes,
		/// which hold no entry.
		/// </summary>
		public virtual ref GenericPair<MaterialKey, int> _Value
		{
			get
			{
				MapNode1 head = this._Head;
				if (this != head && head != null)
				{
					return ref this._Myval;
				}
				throw new InvalidOperationException();
			}
		}
		
		/// <summary>
		/// Interface members forward to the public methods. is_head repeats the same _Mycont test.
		/// </summary>
		IBidirectionalContainer<GenericPair<MaterialKey, int>> INode<GenericPair<MaterialKey, int>>.container()
		{
			return this.container();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		bool INode<GenericPair<MaterialKey, int>>.is_head()
		{
			return this._Mycont != null;
		}
		
		INode<GenericPair<MaterialKey, int>> INode<GenericPair<MaterialKey, int>>.next_node()
		{
			return this.next_node();
		}
		
		INode<GenericPair<MaterialKey, int>> INode<GenericPair<MaterialKey, int>>.prev_node()
		{
			return this.prev_node();
		}
	}
	/// <summary>
	/// Same adapter as MapEnumerator1, for MaterialKey pairs.
	/// </summary>
	internal class MapEnumerator2 : TreeEnumerator<MaterialKey, GenericPair<MaterialKey, int>>, IEnumerator<KeyValuePair<MaterialKey, int>>
	{
		public MapEnumerator2(INode<GenericPair<MaterialKey, int>> _First)
			: base(_First)
		{
		}
		
		public virtual KeyValuePair<MaterialKey, int> Current
		{
			get
			{
				GenericPair<MaterialKey, int> genericPair = base.Current;
				KeyValuePair<MaterialKey, int> result = new KeyValuePair<MaterialKey, int>(genericPair.first, genericPair.second);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				throw new InvalidOperationException();
			}
		}
		
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				base.Dispose(true);
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
	/// <summary>
	/// Same tree node logic as MapNode1, for MapKey pairs. The head rules and traversal behave
	/// identically.
	/// </summary>
	internal class MapNode2 : INode<GenericPair<MapKey, int>>
	{
		public IBidirectionalContainer<GenericPair<MapKey, int>> _Mycont;
		
		public MapNode2 _Head;
		
		public MapNode2 _Left;
		
		public MapNode2 _Parent;
		
		public MapNode2 _Right;
		
		public GenericPair<MapKey, int> _Myval;
		
		public sbyte _Color;
		
		public MapNode2(MapNode2 _Larg, MapNode2 _Parg, MapNode2 _Rarg, MapNode2 _Harg, GenericPair<MapKey, int> _Val, sbyte _Carg)
			: base()
		{
			this._Mycont = null;
			this._Head = _Harg;
			this._Left = _Larg;
			this._Parent = _Parg;
			this._Right = _Rarg;
			this._Myval = _Val;
			this._Color = _Carg;
		}
		
		public MapNode2()
			: base()
		{
		}
		
		public IBidirectionalContainer<GenericPair<MapKey, int>> container()
		{
			MapNode2 head = this._Head;
			IBidirectionalContainer<GenericPair<MapKey, int>> result;
			if (head == null)
			{
				result = null;
			}
			else
			{
				result = head._Mycont;
			}
			return result;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public bool is_head()
		{
			return this._Mycont != null;
		}
		
		public MapNode2 max_node()
		{
			MapNode2 node = this;
			while (!node._Right.is_head())
			{
				node = node._Right;
			}
			GC.KeepAlive(this);
			return node;
		}
		
		public MapNode2 min_node()
		{
			MapNode2 node = this;
			while (!node._Left.is_head())
			{
				node = node._Left;
			}
			GC.KeepAlive(this);
			return node;
		}
		
		/// <summary>
		/// Successor: the leftmost node of the right subtree, or else the first ancestor reached
		/// from a left child. Reaching the head returns the head as the end.
		/// </summary>
		public MapNode2 next_node()
		{
			MapNode2 head = this._Head;
			if (this == head || head == null)
			{
				throw new InvalidOperationException();
			}
			if (!this._Right.is_head())
			{
				MapNode2 leftmost = this._Right.min_node();
				GC.KeepAlive(this);
				return leftmost;
			}
			MapNode2 node = this;
			MapNode2 parent = node._Parent;
			while (!parent.is_head() && node == parent._Right)
			{
				node = parent;
				parent = node._Parent;
			}
			GC.KeepAlive(this);
			return parent;
		}
		
		/// <summary>
		/// Predecessor: the head yields its _Right link. Climbing past the first entry throws
		/// InvalidOperationException.
		/// </summary>
		public MapNode2 prev_node()
		{
			if (this._Head == null)
			{
				throw new InvalidOperationException();
			}
			if (this.is_head())
			{
				return this._Right;
			}
			if (!this._Left.is_head())
			{
				MapNode2 rightmost = this._Left.max_node();
				GC.KeepAlive(this);
				return rightmost;
			}
			MapNode2 node = this;
			MapNode2 parent = node._Parent;
			while (!parent.is_head() && node == parent._Left)
			{
				node = parent;
				parent = node._Parent;
			}
			if (parent.is_head())
			{
				throw new InvalidOperationException();
			}
			GC.KeepAlive(this);
			return parent;
		}
		
		/// <summary>
		/// Throws for the head and for detached nodes; otherwise returns a writable reference to
		/// the stored pair.
		/// </summary>
		public virtual ref GenericPair<MapKey, int> _Value
		{
			get
			{
				MapNode2 head = this._Head;
				if (this != head && head != null)
				{
					return ref this._Myval;
				}
				throw new InvalidOperationException();
			}
		}
		
		IBidirectionalContainer<GenericPair<MapKey, int>> INode<GenericPair<MapKey, int>>.container()
		{
			return this.container();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		bool INode<GenericPair<MapKey, int>>.is_head()
		{
			return this._Mycont != null;
		}
		
		INode<GenericPair<MapKey, int>> INode<GenericPair<MapKey, int>>.next_node()
		{
			return this.next_node();
		}
		
		INode<GenericPair<MapKey, int>> INode<GenericPair<MapKey, int>>.prev_node()
		{
			return this.prev_node();
		}
	}
	/// <summary>
	/// Same adapter as MapEnumerator1, for MapKey pairs.
	/// </summary>
	internal class MapEnumerator3 : TreeEnumerator<MapKey, GenericPair<MapKey, int>>, IEnumerator<KeyValuePair<MapKey, int>>
	{
		public MapEnumerator3(INode<GenericPair<MapKey, int>> _First)
			: base(_First)
		{
		}
		
		public virtual KeyValuePair<MapKey, int> Current
		{
			get
			{
				GenericPair<MapKey, int> genericPair = base.Current;
				KeyValuePair<MapKey, int> result = new KeyValuePair<MapKey, int>(genericPair.first, genericPair.second);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				throw new InvalidOperationException();
			}
		}
		
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				base.Dispose(true);
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
namespace cliext
{
	/// <summary>
	/// Holds two SortIterator values as one result.
	/// </summary>
	internal class ValuePair
	{
		public SortIterator first;
		
		public SortIterator second;
		
		public ValuePair(SortIterator _Val1, SortIterator _Val2)
			: base()
		{
			this.first = _Val1;
			this.second = _Val2;
		}
	}
	/// <summary>
	/// Helpers that release a key being removed by disposing it when it implements IDisposable.
	/// </summary>
	internal class ValueReleaser1
	{
		public static void unmake_value(ref ProfMatKey _Val)
		{
			// The as-cast yields null both for keys that are not disposable and for null keys, so
			// those are left untouched.
			IDisposable disposable = _Val as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
		
		public ValueReleaser1()
			: base()
		{
		}
	}
	internal class ValueReleaser2
	{
		public static void unmake_value(ref PrimaryKey _Val)
		{
			IDisposable disposable = _Val as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
		
		public ValueReleaser2()
			: base()
		{
		}
	}
	internal class ValueReleaser3
	{
		public static void unmake_value(ref MaterialKey _Val)
		{
			IDisposable disposable = _Val as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
		
		public ValueReleaser3()
			: base()
		{
		}
	}
	internal class ValueReleaser4
	{
		public static void unmake_value(ref MapKey _Val)
		{
			IDisposable disposable = _Val as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
		
		public ValueReleaser4()
			: base()
		{
		}
	}
}
namespace cliext.impl
{
	/// <summary>
	/// Ordering holder for string keys, where the stored value is the key itself.
	/// </summary>
	internal class StringKeyComparer
	{
		internal BinaryDelegate<string, string, bool> comp;
		
		/// <summary>
		/// Set to false by both constructors.
		/// </summary>
		internal bool _Multi;
		
		public StringKeyComparer(BinaryDelegate<string, string, bool> _Pred)
		{
			this.comp = _Pred;
			this._Multi = false;
		}

		public StringKeyComparer()
		{
			this.comp = new BinaryDelegate<string, string, bool>(Module1.fbb);
			this._Multi = false;
		}
		
		public BinaryDelegate<string, string, bool> key_comp()
		{
			return this.comp;
		}
		
		public BinaryDelegate<string, string, bool> value_comp()
		{
			return this.comp;
		}
		
		public static string get_key(ref string _Val)
		{
			return _Val;
		}
		
		/// <summary>
		/// Strings need no release, so this does nothing.
		/// </summary>
		public static void unmake_value(ref string _Val)
		{
		}
	}
}
