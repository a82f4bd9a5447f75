// Stands in for the native C++ Standard Library containers (vector, list, map, set and their
// nodes, iterators and allocators) as compiled into the MFC shell; the short names are the
// set<pair<CString,CString>> internals. Empty placeholders reached through pointers and offsets.

namespace NativeInterop
{
    internal struct CopyableHandle { }
    internal struct FileTreeAllocator { }
    internal struct FileTreeBase { }
    internal struct FileTreeBuffer { }
    internal struct FileTreeHead { }
    internal struct FileTreeNode { }
    internal struct FileVector { }
    internal struct FileVectorBase { }
    internal struct IndexBufferHolder { }
    internal struct IntBuffer { }
    internal struct IntBufferHolder { }
    internal struct IntVector { }
    internal struct ListIterator { }
    internal struct MapAllocator { }
    internal struct MapBufferHolder { }
    internal struct MapConstructTag { }
    internal struct MapNode { }
    internal struct MapNodeBase { }
    internal struct NodeAllocator { }
    internal struct NodeBufferHolder { }
    internal struct PairMap { }
    internal struct PairNodeKey { }
    internal struct PairSet { }
    internal struct PairSetBase { }
    internal struct PairVectorBase { }
    internal struct PointBuffer { }
    internal struct SetAllocator { }
    internal struct SetBufferHolder { }
    internal struct SetIterator { }
    internal struct SetList { }
    internal struct SetNode { }
    internal struct SrtRecordVector { }
    internal struct TreeContainer { }
    internal struct TreeHead { }
    internal struct TreeIterator { }
    internal struct TreeNode { }
    internal struct TreeNodeList { }
    internal struct TreeStorage { }
    internal struct VectorBase { }
    internal struct VectorConstructTag { }
    internal struct _Container_proxy { }
    internal struct mu { }
    internal struct mv { }
    internal struct mx { }
    internal struct nh { }
    internal struct ni { }
    internal struct nk { }
    internal struct nl { }
    internal struct nm { }
    internal struct np { }
    internal struct nq { }
}
