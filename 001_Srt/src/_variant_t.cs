/*
 * A 16-byte native variant whose ClearVariant releases its contents through VariantClear.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _variant_t
{
	public static unsafe void ClearVariant(_variant_t* variant)
	{
		Module1.VariantClear((tagVARIANT*)variant);
	}
}
