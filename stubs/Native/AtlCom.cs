// Stands in for the COM and ATL headers (comutil.h, oaidl.h, atlbase.h, atlconv.h, atlimage.h,
// atlstr.h): the types that Module1*.cs and _variant_t.cs point at. Empty placeholders.

internal struct IDispatch { }
internal struct mz { }
internal struct na { }
internal struct tagVARIANT { }
// Declared here because the framework's own _GUID is not accessible (CS0122); this one is bound.
internal struct _GUID { }

internal struct BstrHandle
{
    internal struct Data_t { }
}

namespace ATL
{
    internal struct CRegKey { }
    internal struct ConvertedString { }
    internal struct FileNameString { }
    internal struct FileNameStringRef { }
    internal struct SafeAllocaScope { }
    internal struct mr { }

    internal struct CImage
    {
        internal struct CInitGDIPlus { }

        internal enum DIBOrientation
        {
            DIBOR_DEFAULT
        }
    }

    internal struct _ATL_SAFE_ALLOCA_IMPL
    {
        internal struct SafeAllocaState
        {
            internal struct CAtlSafeAllocBufferNode { }
        }
    }
}
