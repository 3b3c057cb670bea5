/*
 * Declares the COM dispatch view of an Excel cell comment that exposes only its drawing shape,
 * which the export uses to resize the comment box.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Excel
{
	[ComImport]
	[Guid("00024427-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Comment
	{
		Shape Shape
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(1582)]
			get;
		}
	}
}
