/*
 * Declares a late-bound COM dispatch view of an Excel borders collection that exposes only its
 * line style, which is read and written as a variant.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Excel
{
	[ComImport]
	[Guid("00020855-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[DefaultMember("_Default")]
	public interface Borders
	{

		/// <summary>
		/// The getter and setter both use dispatch ID 119, so they reach the same COM property.
		/// </summary>
		object LineStyle
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(119)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: MarshalAs(UnmanagedType.Struct)]
			[param: In]
			[DispId(119)]
			set;
		}
	}
}
