// Stands in for the STL/CLR assembly Microsoft.VisualC.STLCLR (iterator, node and container
// interfaces of namespace Microsoft.VisualC.StlClr.Generic), with only the members the editor uses.
namespace Microsoft.VisualC.StlClr.Generic
{
    public interface IBaseIterator<TValue>
    {
        int get_bias();
        object get_node();
        bool valid();
        object container();
        void next();
    }

    public interface IInputIterator<TValue> : IBaseIterator<TValue>
    {
        bool equal_to(IInputIterator<TValue> _Right);
        ref TValue get_cref();
    }

    public interface IOutputIterator<TValue> : IBaseIterator<TValue>
    {
        ref TValue get_ref();
    }

    public interface IBidirectionalIterator<TValue> : IInputIterator<TValue>, IOutputIterator<TValue>
    {
        void prev();
    }

    public interface IRandomAccessIterator<TValue> : IBidirectionalIterator<TValue>
    {
        int move(int _Offset);
        int distance(IRandomAccessIterator<TValue> _Right);
        bool less_than(IRandomAccessIterator<TValue> _Right);
    }

    /// <summary>
    /// A tree node: the head node stands for the end position and carries no value.
    /// </summary>
    public interface INode<TValue>
    {
        IBidirectionalContainer<TValue> container();
        bool is_head();
        INode<TValue> next_node();
        INode<TValue> prev_node();
        ref TValue _Value { get; }
    }

    public interface IBidirectionalContainer<TValue>
    {
    }

    public interface IRandomAccessContainer<TValue>
    {
        ref TValue at(int _Pos);
    }

    /// <summary>
    /// Position in a random-access container, kept as the container and an offset.
    /// </summary>
    public class ContainerRandomAccessIterator<TValue>
    {
        private IRandomAccessContainer<TValue> _Mycont;
        private int _Myoffset;

        public ContainerRandomAccessIterator(IRandomAccessContainer<TValue> _Cont, int _Offset)
        {
            _Mycont = _Cont;
            _Myoffset = _Offset;
        }

        public object container()
        {
            return _Mycont;
        }

        public int get_bias()
        {
            return _Myoffset;
        }
    }

    /// <summary>
    /// Position in a node-based container, kept as the node.
    /// </summary>
    public class ContainerBidirectionalIterator<TValue>
    {
        private INode<TValue> _Mynode;

        public ContainerBidirectionalIterator(INode<TValue> _Node)
        {
            _Mynode = _Node;
        }

        public object get_node()
        {
            return _Mynode;
        }
    }
}
