// Stands in for the STL/CLR assembly Microsoft.VisualC.STLCLR (types GenericPair and
// BinaryDelegate of namespace Microsoft.VisualC.StlClr), with only the members the editor uses.
namespace Microsoft.VisualC.StlClr
{
    /// <summary>
    /// A pair of values, as stored in the map and set containers and returned by insert.
    /// </summary>
    public class GenericPair<TValue1, TValue2>
    {
        public TValue1 first;
        public TValue2 second;

        public GenericPair(TValue1 _Val1, TValue2 _Val2)
        {
            first = _Val1;
            second = _Val2;
        }
    }

    /// <summary>
    /// A two-argument function object, used for the ordering predicates of the tree containers.
    /// </summary>
    public delegate TResult BinaryDelegate<TParam1, TParam2, TResult>(TParam1 _Left, TParam2 _Right);
}
