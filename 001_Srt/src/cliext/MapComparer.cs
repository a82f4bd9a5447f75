/*
 * Holds a comparison delegate for map keys and derives from it a comparison of key and integer
 * pairs that looks only at the keys. Without an argument the key comparison is Module1.LessThanLu.
 * Both constructors set _Multi to false. Static helpers return the key of a pair and release it in
 * place.
 */
using System;
using Microsoft.VisualC.StlClr;
using System.Runtime.InteropServices;

namespace cliext
{
    namespace impl
    {
        class MapComparer
        {
            public MapComparer(BinaryDelegate<MapKey, MapKey, bool> _Pred)
            {
                comp = _Pred;
                _Multi = false;
            }

            public MapComparer()
            {
                comp = new BinaryDelegate<MapKey, MapKey, bool>(new Func<MapKey, MapKey, Boolean>(Module1.LessThanLu));
                _Multi = false;
            }

            public BinaryDelegate<MapKey, MapKey, bool> key_comp()
            {
                return (comp);
            }

            public BinaryDelegate<GenericPair<MapKey, int>, GenericPair<MapKey, int>, bool> value_comp()
            {
                // Each call wraps _Value_compare in a new delegate, so the comparison used stays
                // tied to this instance's comp.
                return (new BinaryDelegate<GenericPair<MapKey, int>, GenericPair<MapKey, int>, bool>(_Value_compare));
            }

            public static MapKey get_key(ref GenericPair<MapKey, int> _Val)
            {	// return key ref from node value ref
                return (_Val.first);
            }

            public static void unmake_value(ref GenericPair<MapKey, int> _Val)
            {	// destroy a pair value in place
                ValueReleaser4.unmake_value(ref _Val.first);
            }

            /// <summary>
            /// The bool result is marshalled as a single byte.
            /// </summary>
            [return:
                MarshalAsAttribute(UnmanagedType.U1)]
            internal Boolean
            _Value_compare(GenericPair<MapKey, int> _Left, GenericPair<MapKey, int> _Right)
            {
                // Only the keys are compared, so pairs with equal keys and different integers
                // order as equal.
                bool res = comp.Invoke(_Left.first, _Right.first);
                System.GC.KeepAlive(this);
                return (res);
            }

            internal BinaryDelegate<MapKey, MapKey, Boolean> comp;
            internal Boolean _Multi;
        };
    }
}
