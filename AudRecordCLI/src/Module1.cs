/*
 * Declares native entry points from Windows system libraries, the C runtime and AudRecord.dll, and
 * turns failing int results into managed exceptions. The AudRecord.dll calls hand back native
 * pointers through pointer-to-pointer arguments, and each Get call has a Free counterpart that
 * takes the same pointer type back. ThrowExceptionIfRequired is the shared check for int results:
 * negative values become exceptions whose message comes from FindErrorString, and zero or positive
 * values return silently.
 */
using System;
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using AudRecordCLI;

internal partial class Module1
{
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Sleep", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);

	/// <summary>
	/// Sends a null-terminated ANSI string to an attached debugger, so the caller must supply a
	/// terminated sbyte buffer.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "OutputDebugStringA", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern void OutputDebugStringA(sbyte* p0);

	[DllImport("ole32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CoTaskMemFree", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern void CoTaskMemFree(void* p0);

	/// <summary>
	/// Formats into a buffer of at most p1 characters; when the output does not fit, the return
	/// value is negative and the buffer may lack a terminating null.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_vsnprintf", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern int _vsnprintf(sbyte* p0, ulong p1, sbyte* p2, sbyte* p3);

	/// <summary>
	/// The new interface pointer is written through p1; the int result is what
	/// ThrowExceptionIfRequired expects.
	/// </summary>
	[DllImport("AudRecord.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CreateAudRecordInterface", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern int CreateAudRecordInterface(_CodecConfiguration* p0, IAudRecord** p1);

	[DllImport("AudRecord.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FreeWMACodecConfigs", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern void FreeWMACodecConfigs(_CodecConfigs* p0);

	/// <summary>
	/// Writes a pointer to the codec configuration list through p0; that same pointer is what
	/// FreeWMACodecConfigs takes.
	/// </summary>
	[DllImport("AudRecord.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetWMACodecConfigs", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern int GetWMACodecConfigs(_CodecConfigs** p0);

	/// <summary>
	/// Writes a pointer to the endpoint array through p0, and FreeAudioEndpoints takes that pointer
	/// back.
	/// </summary>
	[DllImport("AudRecord.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetAudioEndpoints", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern int GetAudioEndpoints(_EndpointArray** p0);

	[DllImport("AudRecord.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FreeAudioEndpoints", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern void FreeAudioEndpoints(_EndpointArray* p0);

	/// <summary>
	/// Releases buffers such as the one FormatMessageW allocates when asked to allocate its own
	/// output.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LocalFree", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* LocalFree(void* p0);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FormatMessageW", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint FormatMessageW(uint p0, void* p1, uint p2, uint p3, char* p4, uint p5, sbyte** p6);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LoadLibraryW", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern HINSTANCE__* LoadLibraryW(char* p0);

	/// <summary>
	/// Copies string resource p1 from module p0 into p2, which holds p3 characters, and returns the
	/// number of characters copied, or zero when none are.
	/// </summary>
	[DllImport("user32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LoadStringW", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern int LoadStringW(HINSTANCE__* p0, uint p1, char* p2, int p3);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FreeLibrary", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern int FreeLibrary(HINSTANCE__* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public unsafe static extern void LogDebugEvent(sbyte* p0, uint p1, sbyte* p2, sbyte* p3);

	/// <summary>
	/// Asks whether event tracing is currently enabled for this descriptor under registration
	/// handle p0, so event data need not be built when it is off.
	/// </summary>
	[DllImport("advapi32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "EventEnabled", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern byte EventEnabled(ulong p0, _EVENT_DESCRIPTOR* p1);

	[DllImport("advapi32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "EventUnregister", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint EventUnregister(ulong p0);

	/// <summary>
	/// Writes one event carrying p2 data descriptors read from the array at p3.
	/// </summary>
	[DllImport("advapi32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "EventWrite", SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint EventWrite(ulong p0, _EVENT_DESCRIPTOR* p1, uint p2, _EVENT_DATA_DESCRIPTOR* p3);

	/// <summary>
	/// Converts a failing HRESULT-style int into a managed exception, so callers can check a native
	/// result in a single call.
	/// </summary>
	internal static void ThrowExceptionIfRequired(int hr)
	{
		// Only the sign is tested, so a positive code passes through just like zero.
		if (hr < 0)
		{
			// The message is found before the switch so every exception type below carries the
			// same text.
			string t = FindErrorString(hr);
			// Three specific codes map to the matching framework exceptions; for example,
			// -2147024809 raises ArgumentException.
			switch (hr)
			{
			case -2147467261:
				throw new ArgumentNullException(t);
			case -2147024882:
				throw new OutOfMemoryException(t);
			case -2147024809:
				throw new ArgumentException(t);
			// Any other negative code becomes an AudRecordException that keeps the original hr for
			// the caller to inspect.
			default:
				throw new AudRecordException(t, hr);
			}
		}
	}
}
