/*
 * Holds the startup and shutdown bookkeeping for a module that calls into the native
 * QuataTia.Engine library, along with helpers that build and tear down native buffers and
 * GCHandle-backed message cells. Startup goes through StartNativeModule. It stores a stage message
 * in a handle cell, counts the app domain, calls InitializeModule, and on failure undoes the count
 * and rethrows with the stored message. Shutdown reverses this: OnAppDomainUnload or
 * HandleUnloadFailure decrement appDomainCount and call OnLastAppDomainUnload when the count
 * reaches zero, while OnProcessExit clears the initialization flags. The buffer helpers share one
 * layout, with begin, constructed-end and capacity-end words at offsets 4, 8 and 12, and they pass
 * the buffer pointer itself as the allocator. Each allocate zeroes those words before doing
 * anything else, and each clear or destroy leaves them zero.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace CrtImplementationDetails
{
internal unsafe partial class Module1
{
	/// <summary>
	/// Cleared by ResetShutdownPending. FixedAddressValueType on this and the statics below keeps
	/// each value at one address for the app domain's lifetime, so a pointer taken to it stays
	/// valid.
	/// </summary>
	[FixedAddressValueType]
	internal static bool shutdownPending;

	/// <summary>
	/// Returned to Progress.State.NotStarted by ResetLoadProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State loadProgress;

	/// <summary>
	/// Holds 0 until OnAppDomainUnload swaps in 1 with Interlocked.Exchange. The atomic swap lets
	/// exactly one caller run the unload body, until ResetExitGuard writes 0 again.
	/// </summary>
	[FixedAddressValueType]
	internal static int exitGuard;

	/// <summary>
	/// Returned to NotStarted by ResetUnloadProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State unloadProgress;

	/// <summary>
	/// While this is zero, OnAppDomainUnload does nothing, even if the exit guard is still open.
	/// ResetUnloadHookCount sets it back to zero.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadHookCount;

	/// <summary>
	/// Returned to NotStarted by ResetInitProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State initProgress;

	/// <summary>
	/// Returned to NotStarted by ResetRegisterProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State registerProgress;

	/// <summary>
	/// Uses the single-int GcHandleValue layout that ResolveGCHandleValue reads, where a zero word
	/// means no handle.
	/// </summary>
	[FixedAddressValueType]
	internal static GcHandleValue moduleHandleSlot;

	/// <summary>
	/// _initatexit_app_domain sets this to 32 when it creates the app-domain exit table.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Holds the value returned by _encode_pointer for the app-domain exit table, not the raw table
	/// address.
	/// </summary>
	[FixedAddressValueType]
	internal static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Starts equal to the begin pointer, so a freshly created app-domain list is empty.
	/// </summary>
	[FixedAddressValueType]
	internal static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// IsProcessAttached treats uint.MaxValue here as unset. It returns false only when this is 0
	/// or 1 and __native_vcclrit_reason is uint.MaxValue.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __native_dllmain_reason;

	/// <summary>
	/// Any value other than uint.MaxValue makes IsProcessAttached return true, whatever
	/// __native_dllmain_reason holds.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __native_vcclrit_reason;

	/// <summary>
	/// NeedsInitialization treats __uninitialized as native startup still pending. OnProcessExit
	/// writes it back after _cexit.
	/// </summary>
	[FixedAddressValueType]
	internal static __enative_startup_state __native_startup_state;

	/// <summary>
	/// Cleared by OnProcessExit. When HasPerProcess() is true and this is false,
	/// NeedsInitialization reports true.
	/// </summary>
	[FixedAddressValueType]
	internal static bool perProcessInitialized;

	/// <summary>
	/// Cleared by OnProcessExit. It is one of the three conditions in the native branch of
	/// NeedsInitialization.
	/// </summary>
	[FixedAddressValueType]
	internal static bool nativeInitialized;

	[FixedAddressValueType]
	internal static bool fa;

	/// <summary>
	/// StartNativeModule increments this, and OnAppDomainUnload or HandleUnloadFailure decrement
	/// it, always through Interlocked. The decrement that brings it to zero is the only one
	/// followed by OnLastAppDomainUnload.
	/// </summary>
	[FixedAddressValueType]
	internal static int appDomainCount;

	/// <summary>
	/// Encoded begin of the exit table created by _initatexit_m.
	/// </summary>
	[FixedAddressValueType]
	internal static delegate*<void>* __onexitbegin_m;

	/// <summary>
	/// Set equal to __onexitbegin_m at creation, so the list starts empty.
	/// </summary>
	[FixedAddressValueType]
	internal static delegate*<void>* __onexitend_m;

	/// <summary>
	/// _initatexit_m sets this to 32 together with the begin and end pointers.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size;

	/// <summary>
	/// Every DllImport in this class loads from QuataTia.Engine with PreserveSig and SetLastError.
	/// For the ThisCall imports, p0 is the native object the call acts on, and bool parameters and
	/// returns marshal as one byte (U1).
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.basic_string* ConstructString(std.basic_string* p0, sbyte* p1);

	/// <summary>
	/// Overload whose source is another basic_string. ConstructRiskCategory uses it to build the
	/// string at offset 8 of a new category from the one in the source category.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.basic_string* ConstructString(std.basic_string* p0, std.basic_string* p1);

	/// <summary>
	/// Called on the string member at offset 8 of each ReportRiskCategory by DestroyRiskCategory,
	/// DestroyRiskCategoryAt and DestroyRiskCategories.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void DestroyString(std.basic_string* p0);

	/// <summary>
	/// GetExceptionMessage returns this call's result for the string embedded in a logic_error.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern sbyte* StringCStr(std.basic_string* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void* @new(uint p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int __CxxDetectRethrow(void* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.StdCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	/// <summary>
	/// Single-pointer delete. The clear and destroy helpers call it on a buffer's begin pointer,
	/// and only when that pointer is non-zero.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void delete(void* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern QuataTia.CalciumScoringViewController* ji(QuataTia.CalciumScoringViewController* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void jj(QuataTia.CalciumScoringViewController* p0, QuataTia.CalciumScoringToolState.ToolState p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void jk(QuataTia.CalciumScoringViewController* p0, float p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void jl(QuataTia.CalciumScoringViewController* p0, float p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern float jm(QuataTia.CalciumScoringViewController* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern float jn(QuataTia.CalciumScoringViewController* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern uint jo(QuataTia.CalciumScoringViewController* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void jp(QuataTia.CalciumScoringViewController* p0, uint p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern QuataTia.VesselManager* js(QuataTia.CalciumScoringViewController* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern QuataTia.ReportManager* jt(QuataTia.CalciumScoringViewController* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ju(QuataTia.CalciumScoringViewController* p0, float p1, float p2, float p3, float p4);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void jv(QuataTia.CalciumScoringViewController* p0, float* p1, float* p2, float* p3, float* p4);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void jw(QuataTia.CalciumScoringViewController* p0, float p1, float p2, float p3, float p4);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void jx(QuataTia.CalciumScoringViewController* p0, float* p1, float* p2, float* p3, float* p4);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void jy(QuataTia.CalciumScoringViewController* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void jz(void* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _invalid_parameter_noinfo();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.exception* ka(std.exception* p0, std.exception* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.exception* ka(std.exception* p0, sbyte** p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.exception* ka(std.exception* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void kb(std.exception* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern uint kc(sbyte* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool kd(int* p0, int* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool ke(std.ios_base* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int kf(std.ios_base* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int kg(std.ios_base* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int kg(std.ios_base* p0, int p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void kh(std.u* p0);

	/// <summary>
	/// Overload that takes only the target string, with no source.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.basic_string* ConstructString(std.basic_string* p0);

	/// <summary>
	/// MarshalNetToStdString calls this with a temporary ANSI buffer, which it frees right after
	/// this call returns.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.basic_string* AssignString(std.basic_string* p0, sbyte* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void kj(std.q* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.p* kk(std.q* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.r* kl(std.r* p0, int p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.r* km(std.r* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.u* kn(std.u* p0, int p1, int p2);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.basic_string* ko(std.u* p0, std.basic_string* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int kp(std.p* p0, sbyte p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void kq(std.p* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern sbyte kr(std.q* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ks(std.p* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.r* kt(std.q* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ku(std.r* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int kv(std.p* p0, sbyte* p1, int p2);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern QuataTia.ReportManager.EventArgs* kx(QuataTia.ReportManager* p0, QuataTia.ReportManager.EventArgs* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int ky(QuataTia.ReportManager* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern QuataTia.ReportImageCapture* kz(QuataTia.ReportManager* p0, int p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void la(QuataTia.ReportManager* p0, int p1, std.basic_string* p2);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void lb(QuataTia.ReportManager* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int lc(QuataTia.ReportManager* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern QuataTia.ReportImageCapture* ld(QuataTia.ReportManager* p0, int p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void le(QuataTia.ReportManager* p0, int p1, std.basic_string* p2);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void lf(QuataTia.ReportManager* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void lg(QuataTia.ReportManager* p0, sbyte* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern sbyte* lh(QuataTia.ReportManager* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void li(QuataTia.ReportManager* p0, sbyte* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern sbyte* lj(QuataTia.ReportManager* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool lk(QuataTia.ReportManager* p0, std.NativeBuffer* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool ll(QuataTia.ReportManager* p0, sbyte* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void lm(QuataTia.ReportManager* p0, std.ReportInfoBuffer* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool ln(QuataTia.ReportManager* p0, std.ReportInfoBuffer* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void lo(QuataTia.ReportManager* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void lp(QuataTia.ReportManager* p0, std.RiskCategoryBuffer* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool lq(QuataTia.ReportManager* p0, std.RiskCategoryBuffer* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void lr(QuataTia.ReportManager* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool ls(QuataTia.ReportManager* p0, QuataTia.ReportManager.ImageCaptureType p1, int p2);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void lt(QuataTia.ReportManager* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool lu(QuataTia.ReportManager* p0, std.basic_string* p1, std.IntBuffer* p2, std.IntBuffer* p3);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void lv(QuataTia.ReportManager* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool lw();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.r* lx(std.r* p0, std.basic_string* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern std.basic_string* ly(QuataTia.Vessel* p0, std.basic_string* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void lz(QuataTia.Vessel* p0, std.basic_string* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ma(QuataTia.Vessel* p0, float* p1, float* p2, float* p3, float* p4);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mb(QuataTia.Vessel* p0, float p1, float p2, float p3, float p4);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern float mc(QuataTia.Vessel* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern float md(QuataTia.Vessel* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern QuataTia.Vessel* me(QuataTia.VesselManager* p0, std.basic_string* p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mf(QuataTia.VesselManager* p0, uint p1, std.basic_string* p2);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern uint mg(QuataTia.VesselManager* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern QuataTia.Vessel* mh(QuataTia.VesselManager* p0, uint p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mi(QuataTia.VesselManager* p0, int p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern QuataTia.Vessel* mj(QuataTia.VesselManager* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern void* _getFiberPtrId();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _amsg_exit(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.StdCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void Sleep(uint p0);

	/// <summary>
	/// StartNativeModule passes the stage message from the handle cell and the caught exception. It
	/// passes null when the thrown object is not an Exception.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowModuleLoadException(string p0, Exception p1);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowModuleLoadException(string p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mm();

	/// <summary>
	/// HandleUnloadFailure passes the original load failure first and the failure raised while
	/// rolling back second, or null for the second when it is not an Exception.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

	/// <summary>
	/// RegisterForUnloadEvents passes an EventHandler wrapping OnAppDomainUnload.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void RegisterUnloadHandler(EventHandler p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _cexit();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void terminate();

	/// <summary>
	/// _initatexit_m and _initatexit_app_domain store the result of this call, not the raw table
	/// address, in their begin fields.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void* _encode_pointer(void* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void* _decode_pointer(void* p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void* _encoded_null();

	/// <summary>
	/// DestroyBuffer and DestroyReportInfoItems call this with the begin and constructed-end words
	/// (offsets 4 and 8), before the memory is deleted.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void DestroyReportInfoRange(std.ReportInfoBuffer* p0, uint p1, int p2);

	/// <summary>
	/// Raised by AllocateReportInfoItems when the requested capacity is above 76695844.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowReportInfoLengthError();

	/// <summary>
	/// The buffer pointer itself is passed here as the allocator, cast to std.ReportInfoAllocator*.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern QuataTia.ReportInfoItem* Allocate(std.ReportInfoAllocator* p0, uint p1);

	/// <summary>
	/// Raised by AllocateRiskCategories when the requested capacity is above 119304647.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowRiskCategoryLengthError();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern QuataTia.ReportRiskCategory* Allocate(std.RiskCategoryAllocator* p0, uint p1);

	/// <summary>
	/// Raised by AllocateIntBuffer when the requested capacity is above 1073741823.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowIntLengthError();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int* Allocate(std.IntAllocator* p0, uint p1);

	/// <summary>
	/// Read by NeedsInitialization together with perProcessInitialized.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool HasPerProcess();

	/// <summary>
	/// Read by NeedsInitialization together with nativeInitialized and __native_startup_state.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool HasNative();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _InitializeDefaultAppDomain();

	/// <summary>
	/// Called directly by OnAppDomainUnload and through RunAppExitCallback by HandleUnloadFailure.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _app_exit_callback();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _exit_callback();

	/// <summary>
	/// Called only by the caller whose decrement brought appDomainCount to zero.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void OnLastAppDomainUnload();

	/// <summary>
	/// StartNativeModule calls this after counting the app domain, so a failure here needs the
	/// count rolled back.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.ThisCall, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void InitializeModule(LanguageSupport* p0);

	/// <summary>
	/// RegisterAtexitCallback passes the address of the static iv here and ignores the int result.
	/// </summary>
	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int _atexit_m_appdomain(delegate*<void> p0);

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void iv();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool IsAtexitInitialized();

	[DllImport("QuataTia.Engine", CallingConvention=CallingConvention.Cdecl, PreserveSig=true, SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void InitializeAtexit();

	/// <summary>
	/// Reads the basic_string located 0xc (12) bytes into the logic_error object and returns that
	/// string's C-string pointer, obtained through StringCStr.
	/// </summary>
	internal static sbyte* GetExceptionMessage(std.logic_error* exception)
	{
		return StringCStr((std.basic_string*)((nint)exception+0xcU));
	}

	/// <summary>
	/// Two-pointer overload with an empty body. ConstructRiskCategory calls it from its finally
	/// block when construction did not finish, so the storage at the target pointer is left as is.
	/// </summary>
	internal static void delete(void* pointer, void* place)
	{
	}

	/// <summary>
	/// Frees a NativeBuffer's storage without running any per-element cleanup, then zeroes begin,
	/// constructed end and capacity end. Because begin is then zero, a second call skips the delete
	/// and only rewrites zeros.
	/// </summary>
	internal static void ClearBuffer(std.NativeBuffer* buffer)
	{
		uint first = (uint)(*(int*)((nint)buffer+4));
		// A begin word of zero means nothing was allocated, so there is nothing to delete.
		if (first != 0U)
		{
			delete((void*)first);
		}
		*(int*)((nint)buffer+4) = 0;
		*(int*)((nint)buffer+8) = 0;
		*(int*)((nint)buffer+12) = 0;
	}

	/// <summary>
	/// Tears down a ReportInfoBuffer: the constructed items are destroyed first, then the block is
	/// deleted, then all three words are zeroed. These are the same steps as
	/// DestroyReportInfoItems.
	/// </summary>
	internal static void DestroyBuffer(std.ReportInfoBuffer* buffer)
	{
		uint first = (uint)(*(int*)((nint)buffer+4));
		if (first != 0U)
		{
			// The range runs from begin to the constructed end at offset 8, not to the capacity
			// end at offset 12. Slots past offset 8 were never constructed and must not be
			// destroyed.
			DestroyReportInfoRange(buffer, first, *(int*)((nint)buffer+8));
			delete((void*)(uint)(*(int*)((nint)buffer+4)));
		}
		*(int*)((nint)buffer+4) = 0;
		*(int*)((nint)buffer+8) = 0;
		*(int*)((nint)buffer+12) = 0;
	}

	/// <summary>
	/// Forwards to DestroyRiskCategories, which destroys each string, deletes the block and zeroes
	/// the buffer.
	/// </summary>
	internal static void ReleaseRiskCategories(std.RiskCategoryBuffer* buffer)
	{
		DestroyRiskCategories(buffer);
	}

	/// <summary>
	/// Same steps as ClearIntBuffer. The ints need no per-element cleanup, so only the block is
	/// deleted before the three words are zeroed.
	/// </summary>
	internal static void ClearHandleBuffer(std.IntBuffer* buffer)
	{
		uint first = (uint)(*(int*)((nint)buffer+4));
		if (first != 0U)
		{
			delete((void*)first);
		}
		*(int*)((nint)buffer+4) = 0;
		*(int*)((nint)buffer+8) = 0;
		*(int*)((nint)buffer+12) = 0;
	}

	/// <summary>
	/// The string at offset 8 is the only member that needs teardown. The two ints at offsets 0 and
	/// 4, copied by value in ConstructRiskCategory, need none.
	/// </summary>
	internal static void DestroyRiskCategory(QuataTia.ReportRiskCategory* category)
	{
		DestroyString((std.basic_string*)((nint)category+8));
	}

	/// <summary>
	/// Sets up an empty ReportInfoBuffer with room for _Capacity items of 56 bytes. The words are
	/// zeroed first, so a zero capacity or a length error leaves a valid empty buffer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateReportInfoItems(std.ReportInfoBuffer* buffer, uint _Capacity)
	{
		*(int*)((nint)buffer+4) = 0;
		*(int*)((nint)buffer+8) = 0;
		*(int*)((nint)buffer+12) = 0;
		// A zero capacity allocates nothing and returns false, leaving begin, end and capacity end
		// all zero.
		if (_Capacity == 0U)
		{
			return false;
		}
		// 76695844 is the largest count whose byte size fits in 32 bits: 76695844 × 56 =
		// 4294967264, while 76695845 × 56 would exceed 2^32.
		if (76695844U < _Capacity)
		{
			ThrowReportInfoLengthError();
		}
		// Begin and constructed end both point at the new block because no item exists yet. The
		// capacity end sits _Capacity × 56 bytes further on; for example, capacity 2 at address
		// 0x1000 gives 0x1070.
		QuataTia.ReportInfoItem* items = Allocate((std.ReportInfoAllocator*)buffer, _Capacity);
		*(int*)((nint)buffer+4) = (int)(uint)(items);
		*(int*)((nint)buffer+8) = (int)(uint)(items);
		*(int*)((nint)buffer+12) = (int)((int)_Capacity * 56 + (nint)items);
		return true;
	}

	/// <summary>
	/// Same teardown as DestroyBuffer: destroy the constructed items in [begin, constructed end),
	/// delete the block, then zero all three words. Calling it on an already empty buffer only
	/// rewrites zeros.
	/// </summary>
	internal static void DestroyReportInfoItems(std.ReportInfoBuffer* buffer)
	{
		uint first = (uint)(*(int*)((nint)buffer+4));
		if (first != 0U)
		{
			DestroyReportInfoRange(buffer, first, *(int*)((nint)buffer+8));
			delete((void*)(uint)(*(int*)((nint)buffer+4)));
		}
		*(int*)((nint)buffer+4) = 0;
		*(int*)((nint)buffer+8) = 0;
		*(int*)((nint)buffer+12) = 0;
	}

	/// <summary>
	/// Sets up an empty RiskCategoryBuffer for _Capacity categories of 36 bytes. The words are
	/// zeroed before the capacity is checked, as in the other allocate helpers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateRiskCategories(std.RiskCategoryBuffer* buffer, uint _Capacity)
	{
		*(int*)((nint)buffer+4) = 0;
		*(int*)((nint)buffer+8) = 0;
		*(int*)((nint)buffer+12) = 0;
		// A zero capacity returns false with no allocation and a zeroed buffer.
		if (_Capacity == 0U)
		{
			return false;
		}
		// 119304647 × 36 = 4294967292, the largest category count whose byte size still fits in 32
		// bits.
		if (119304647U < _Capacity)
		{
			ThrowRiskCategoryLengthError();
		}
		// Begin and constructed end start equal, so the buffer holds no categories yet. The
		// capacity end is _Capacity × 36 bytes later; for example, capacity 3 gives begin + 108.
		QuataTia.ReportRiskCategory* categories = Allocate((std.RiskCategoryAllocator*)buffer, _Capacity);
		*(int*)((nint)buffer+4) = (int)(uint)(categories);
		*(int*)((nint)buffer+8) = (int)(uint)(categories);
		*(int*)((nint)buffer+12) = (int)((int)_Capacity * 36 + (nint)categories);
		return true;
	}

	/// <summary>
	/// Walks the constructed categories from begin to the end word at offset 8 in 36-byte steps,
	/// destroying each string. It then deletes the block and zeroes all three words. For example,
	/// begin 0x2000 and end 0x2048 destroy the two strings at 0x2008 and 0x202C.
	/// </summary>
	internal static void DestroyRiskCategories(std.RiskCategoryBuffer* buffer)
	{
		QuataTia.ReportRiskCategory* current;
		QuataTia.ReportRiskCategory* first;
		QuataTia.ReportRiskCategory* last;
		uint begin = (uint)(*(int*)((nint)buffer+4));
		if (begin != 0U)
		{
			last = (QuataTia.ReportRiskCategory*)(*(int*)((nint)buffer+8));
			first = (QuataTia.ReportRiskCategory*)begin;
			current = first;
			// Without this check, the do-while would destroy a string in a slot that was never
			// constructed when begin equals end.
			if (first != last)
			{
				do
				{
					DestroyString((std.basic_string*)((nint)current+8));
					current = (QuataTia.ReportRiskCategory*)((nint)current+36);
				}
				while (current != last);
			}
			// The block is deleted only after every string in it has been destroyed.
			delete((void*)(uint)(*(int*)((nint)buffer+4)));
		}
		*(int*)((nint)buffer+4) = 0;
		*(int*)((nint)buffer+8) = 0;
		*(int*)((nint)buffer+12) = 0;
	}

	/// <summary>
	/// Deletes an IntBuffer's block and zeroes its three words. A buffer whose begin is already
	/// zero is left zeroed without a delete.
	/// </summary>
	internal static void ClearIntBuffer(std.IntBuffer* buffer)
	{
		uint first = (uint)(*(int*)((nint)buffer+4));
		if (first != 0U)
		{
			delete((void*)first);
		}
		*(int*)((nint)buffer+4) = 0;
		*(int*)((nint)buffer+8) = 0;
		*(int*)((nint)buffer+12) = 0;
	}

	/// <summary>
	/// Sets up an empty IntBuffer for _Capacity 4-byte ints. The words are zeroed first, so a zero
	/// capacity or a length error leaves it empty.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateIntBuffer(std.IntBuffer* buffer, uint _Capacity)
	{
		*(int*)((nint)buffer+4) = 0;
		*(int*)((nint)buffer+8) = 0;
		*(int*)((nint)buffer+12) = 0;
		if (_Capacity == 0U)
		{
			return false;
		}
		// 1073741823 × 4 = 4294967292, the largest int count whose byte size fits in 32 bits.
		if (1073741823U < _Capacity)
		{
			ThrowIntLengthError();
		}
		// Begin and constructed end both point at the block; the capacity end is begin + _Capacity
		// × 4. For example, capacity 5 gives begin + 20.
		int* values = Allocate((std.IntAllocator*)buffer, _Capacity);
		*(int*)((nint)buffer+4) = (int)(uint)(values);
		*(int*)((nint)buffer+8) = (int)(uint)(values);
		*(int*)((nint)buffer+12) = (int)((int)_Capacity * 4 + (nint)values);
		return true;
	}

	/// <summary>
	/// Copies *_Val into _Count consecutive ints starting at _Ptr, and returns the address just
	/// past the last one written. For example, _Count 3 writes _Ptr[0..2] and returns _Ptr + 12.
	/// _Val is read again on each pass.
	/// </summary>
	internal static int* FillInts(std.IntBuffer* buffer, int* _Ptr, uint _Count, int* _Val)
	{
		int* current;
		uint remaining = _Count;
		current = _Ptr;
		// The guard is needed because a do-while always runs once; with _Count 0 nothing is
		// written and _Ptr itself is returned.
		if (0U < _Count)
		{
			do
			{
				*current = *_Val;
				remaining = remaining - 1U;
				current = (int*)((nint)current+4);
			}
			while (remaining > 0U);
		}
		// Computed from _Count rather than from current, so it gives _Ptr + _Count × 4 even when
		// the loop did not run.
		return (int*)((int)(_Count << 2) + (nint)_Ptr);
	}

	/// <summary>
	/// Builds a ReportRiskCategory in place at _Ptr as a copy of _Val: the two ints at offsets 0
	/// and 4 are copied by value, then the string at offset 8 is copy-constructed.
	/// </summary>
	internal static void ConstructRiskCategory(std.RiskCategoryAllocator* allocator, QuataTia.ReportRiskCategory* _Ptr, QuataTia.ReportRiskCategory* _Val)
	{
		QuataTia.ReportRiskCategory* target;
		void* place = (void*)(uint)(_Ptr);
		target = _Ptr;
		bool constructed = false;
		try
		{
			// A null target builds nothing but still counts as done, so the finally block does not
			// run the failure path.
			if ((void*)_Ptr == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Ptr = *(int*)_Val;
				*(int*)((nint)_Ptr+4) = *(int*)((nint)_Val+4);
				// This call is the step that can fail partway. If it throws, constructed stays
				// false and the finally block runs.
				ConstructString((std.basic_string*)((nint)_Ptr+8), (std.basic_string*)((nint)_Val+8));
				constructed = true;
			}
		}
		finally
		{
			// Only a construction that did not complete reaches the two-pointer delete, which is
			// given the target and the original placement address.
			if (!constructed)
			{
				delete((void*)(uint)((void*)target), (void*)(uint)(place));
			}
		}
	}

	/// <summary>
	/// Destroys the category at _Ptr by destroying its string at offset 8, the only member that
	/// needs it. The allocator argument is not read.
	/// </summary>
	internal static void DestroyRiskCategoryAt(std.RiskCategoryAllocator* allocator, QuataTia.ReportRiskCategory* _Ptr)
	{
		DestroyString((std.basic_string*)((nint)_Ptr+8));
	}

	/// <summary>
	/// Converts s to ANSI bytes in unmanaged memory and assigns them into the native string os.
	/// </summary>
	internal static void MarshalNetToStdString(string s, std.basic_string* os)
	{
		sbyte* chars;
		IntPtr address;
		// The ANSI copy lives in memory from AllocHGlobal and must be released with FreeHGlobal,
		// as done below.
		IntPtr hglobal = Marshal.StringToHGlobalAnsi(s);
		chars = (sbyte*)(uint)(hglobal.ToPointer());
		AssignString(os, chars);
		address = new IntPtr((void*)(uint)(chars));
		// Releases the temporary ANSI buffer once AssignString has returned.
		Marshal.FreeHGlobal(address);
	}

	/// <summary>
	/// Returns true when either reason field shows the unset value uint.MaxValue for dllmain or a
	/// set value for vcclrit. Otherwise it returns true only for a dllmain reason other than 0 and
	/// 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsProcessAttached()
	{
		bool attached;
		// Example: dllmain reason uint.MaxValue gives true. Dllmain 1 with vcclrit uint.MaxValue
		// falls through and gives false. Dllmain 2 with vcclrit uint.MaxValue gives true.
		if (__native_dllmain_reason == uint.MaxValue || __native_vcclrit_reason != uint.MaxValue)
		{
			attached = true;
		}
		else
		{
			attached = (__native_dllmain_reason != 1U && __native_dllmain_reason != 0U);
		}
		return attached;
	}

	/// <summary>
	/// Ignores cookie, passes a boxed int.MaxValue to GC.KeepAlive and returns 0.
	/// </summary>
	internal static int KeepAliveCookieCallback(void* cookie)
	{
		GC.KeepAlive((object)int.MaxValue);
		return 0;
	}

	/// <summary>
	/// &amp;&amp; binds tighter than ||, so this is (per-process present and not yet done) or
	/// (native present, not initialized, and startup state __uninitialized). For example, with
	/// HasPerProcess false, HasNative true, nativeInitialized false and state __uninitialized, the
	/// result is true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		return HasPerProcess() && !perProcessInitialized || HasNative() && !nativeInitialized && __native_startup_state == __enative_startup_state.__uninitialized;
	}

	/// <summary>
	/// With the count at zero, OnAppDomainUnload becomes a no-op, so unload handling stays off
	/// until the count is raised again.
	/// </summary>
	internal static void ResetUnloadHookCount()
	{
		unloadHookCount = 0;
	}

	/// <summary>
	/// Reopens the Interlocked.Exchange guard, so OnAppDomainUnload can run its body one more time.
	/// </summary>
	internal static void ResetExitGuard()
	{
		exitGuard = 0;
	}

	/// <summary>
	/// Writes false back to shutdownPending.
	/// </summary>
	internal static void ResetShutdownPending()
	{
		shutdownPending = false;
	}

	/// <summary>
	/// Each of the Reset*Progress methods writes NotStarted to one progress field and touches
	/// nothing else.
	/// </summary>
	internal static void ResetInitProgress()
	{
		initProgress = Progress.State.NotStarted;
	}

	internal static void ResetUnloadProgress()
	{
		unloadProgress = Progress.State.NotStarted;
	}

	internal static void ResetRegisterProgress()
	{
		registerProgress = Progress.State.NotStarted;
	}

	internal static void ResetLoadProgress()
	{
		loadProgress = Progress.State.NotStarted;
	}

	/// <summary>
	/// The message is stored first, so a failure in _InitializeDefaultAppDomain can be reported
	/// with this stage's text through GetHandleMessage. The cell must already hold a handle from
	/// CreateNativeHandle, because a zero word cannot be converted back into a GCHandle.
	/// </summary>
	internal static void InitializeDefaultAppDomain(LanguageSupport* support)
	{
		SetHandleMessage((NativeHandleCell*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		_InitializeDefaultAppDomain();
	}

	/// <summary>
	/// Stores the stage message, then hands OnAppDomainUnload to RegisterUnloadHandler.
	/// OnAppDomainUnload still does nothing until unloadHookCount is nonzero.
	/// </summary>
	[DebuggerStepThrough]
	internal static void RegisterForUnloadEvents(LanguageSupport* support)
	{
		SetHandleMessage((NativeHandleCell*)support, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUnloadHandler(new EventHandler(OnAppDomainUnload));
	}

	/// <summary>
	/// Thin wrapper that HandleUnloadFailure uses to run _app_exit_callback.
	/// </summary>
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback first, then clears the per-process flag. When fa is true, it also calls
	/// _cexit, puts the native startup state back to __uninitialized and clears fa, so a repeated
	/// call skips _cexit. nativeInitialized is cleared in every case, and the method always returns
	/// 0.
	/// </summary>
	internal static int OnProcessExit(void* cookie)
	{
		_exit_callback();
		perProcessInitialized = false;
		if (fa)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			fa = false;
		}
		nativeInitialized = false;
		return 0;
	}

	/// <summary>
	/// Handles an app-domain unload event. Its body runs at most once per opening of exitGuard, and
	/// only while unloadHookCount is nonzero.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), PrePrepareMethod]
	internal static void OnAppDomainUnload(object source, EventArgs arguments)
	{
		bool lastUnload;
		// The && short-circuits, so when unloadHookCount is zero the guard is not touched and a
		// later call can still claim it.
		if (unloadHookCount != 0 && Interlocked.Exchange(ref exitGuard, 1) == 0)
		{
			// Whether this was the last domain is decided before the exit callback runs, so the
			// decision does not depend on anything the callback does.
			lastUnload = (Interlocked.Decrement(ref appDomainCount) == 0);
			_app_exit_callback();
			// Only the caller whose decrement produced zero runs the last-domain teardown.
			if (lastUnload)
			{
				OnLastAppDomainUnload();
			}
		}
	}

	/// <summary>
	/// Undoes the appDomainCount increment made by StartNativeModule after a failed load. It runs
	/// the app exit callback and, if this was the last domain, the last-domain teardown. Any
	/// failure during this rollback is rethrown together with the original one.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void HandleUnloadFailure(LanguageSupport* support, Exception innerException)
	{
		try
		{
			bool lastUnload;
			// Same decrement-then-callback order as OnAppDomainUnload, but without the exitGuard
			// check, because the failed load path must always roll back its own increment.
			lastUnload = (Interlocked.Decrement(ref appDomainCount) == 0);
			RunAppExitCallback();
			if (lastUnload)
			{
				OnLastAppDomainUnload();
			}
		}
		catch (Exception exception)
		{
			// innerException is the load failure that led here, and exception is the one thrown
			// during rollback; both are passed on.
			ThrowNestedModuleLoadException(innerException, exception);
		}
		catch
		{
			// Catches objects that are not Exception; only the original failure is passed, with
			// null for the second.
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Loads the native module: stores a failure message, counts this app domain, then calls
	/// InitializeModule. On any failure, the count is undone if it was taken, and a module-load
	/// exception is thrown that carries the stored message.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void StartNativeModule(LanguageSupport* support)
	{
		bool registered;
		registered = false;
		// Marks the following try as a constrained execution region, so the finally below runs
		// without being cut short.
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleMessage((NativeHandleCell*)support, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The try is left empty so that the increment and the registered flag sit together in
			// the finally, where they cannot be split by an asynchronous interruption.
			try
			{
			}
			finally
			{
				// registered is set together with the increment, so the catch blocks undo the
				// count only when it was actually raised.
				Interlocked.Increment(ref appDomainCount);
				registered = true;
			}
			// Any exception from here on reaches the catch blocks with registered already true.
			InitializeModule(support);
		}
		catch (Exception exception)
		{
			if (registered)
			{
				// Rolls back the count. If the rollback itself fails, HandleUnloadFailure throws a
				// nested exception, and the throw below is not reached.
				HandleUnloadFailure(support, exception);
			}
			// GetHandleMessage returns the text last stored by SetHandleMessage, which is the
			// stage message set at the top of this method unless InitializeModule replaced it.
			ThrowModuleLoadException(GetHandleMessage((NativeHandleCell*)support), exception);
		}
		catch
		{
			if (registered)
			{
				HandleUnloadFailure(support, null);
			}
			ThrowModuleLoadException(GetHandleMessage((NativeHandleCell*)support), null);
		}
	}

	/// <summary>
	/// Allocates a GCHandle into the support structure's single int and returns the same pointer,
	/// so creation can be chained.
	/// </summary>
	internal static LanguageSupport* CreateNativeHandle(LanguageSupport* support)
	{
		AllocNativeHandle((NativeHandleCell*)support);
		return support;
	}

	/// <summary>
	/// Frees the GCHandle held in the support structure. After this, SetHandleMessage and
	/// GetHandleMessage need a new CreateNativeHandle first.
	/// </summary>
	internal static void ReleaseNativeHandle(LanguageSupport* support)
	{
		FreeNativeHandle((NativeHandleCell*)support);
	}

	/// <summary>
	/// Allocates a normal GCHandle with a null target and stores the handle's numeric value in the
	/// cell's int. The cell then reads back null through GetHandleMessage until a message is set.
	/// </summary>
	[DebuggerStepThrough]
	internal static NativeHandleCell* AllocNativeHandle(NativeHandleCell* cell)
	{
		IntPtr handle;
		handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)(uint)(cell) = (int)(uint)(handle.ToPointer());
		return cell;
	}

	/// <summary>
	/// Rebuilds the GCHandle from the cell's int, frees it and zeroes the cell. Freeing twice would
	/// operate on a zero word, so each Alloc should be matched by exactly one call here.
	/// </summary>
	[DebuggerStepThrough]
	internal static void FreeNativeHandle(NativeHandleCell* cell)
	{
		IntPtr address;
		GCHandle handle;
		address = new IntPtr(*(int*)((nint)cell));
		handle = (GCHandle)address;
		handle.Free();
		*(int*)((nint)cell) = 0;
	}

	/// <summary>
	/// Rebuilds the GCHandle from the cell and makes t its target, replacing any earlier message.
	/// It returns the same cell pointer.
	/// </summary>
	[DebuggerStepThrough]
	internal static NativeHandleCell* SetHandleMessage(NativeHandleCell* cell, string t)
	{
		IntPtr address;
		GCHandle handle;
		address = new IntPtr(*(int*)((nint)cell));
		handle = (GCHandle)address;
		handle.Target = t;
		return cell;
	}

	/// <summary>
	/// Reads the handle's target back as a string. It is null if nothing was stored since
	/// AllocNativeHandle.
	/// </summary>
	internal static string GetHandleMessage(NativeHandleCell* cell)
	{
		IntPtr address;
		GCHandle handle;
		address = new IntPtr(*(int*)((nint)cell));
		handle = (GCHandle)address;
		return (string)handle.Target;
	}

	/// <summary>
	/// Registers the address of the static iv with _atexit_m_appdomain and discards the returned
	/// int.
	/// </summary>
	internal static void RegisterAtexitCallback()
	{
		_atexit_m_appdomain((delegate*<void>)(&iv));
	}

	/// <summary>
	/// Runs InitializeAtexit only when the check reports it has not been done, then checks again. A
	/// false result means initialization did not take effect.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureAtexitInitialized()
	{
		if (!IsAtexitInitialized())
		{
			InitializeAtexit();
		}
		return IsAtexitInitialized();
	}

	/// <summary>
	/// Creates the module exit table when atexit support is ready. It returns 1 after creating it,
	/// and 0 with all three fields untouched otherwise.
	/// </summary>
	[DebuggerStepThrough]
	internal static int _initatexit_m()
	{
		int result;
		result = 0;
		if (EnsureAtexitInitialized())
		{
			IntPtr table;
			// 128 bytes are taken from AllocHGlobal. Begin holds the encoded address, end equals
			// begin so the list starts empty, and the size field records 32.
			table = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)_encode_pointer(table.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Creates the app-domain exit table in the same way as _initatexit_m. Callers get 1 whether or
	/// not the table was created.
	/// </summary>
	[DebuggerStepThrough]
	internal static int _initatexit_app_domain()
	{
		if (EnsureAtexitInitialized())
		{
			IntPtr table;
			table = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(table.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32;
		}
		return 1;
	}

	/// <summary>
	/// Reads a GCHandle value from the first int of value. Zero yields null; any other value yields
	/// the GCHandle boxed as a ValueType, which the caller must unbox before use.
	/// </summary>
	[DebuggerStepThrough]
	internal static System.ValueType ResolveGCHandleValue(GcHandleValue* value)
	{
		uint handleValue;
		handleValue = (uint)(*(int*)((nint)value));
		if (handleValue != 0U)
		{
			IntPtr address;
			address = new IntPtr(handleValue);
			return (System.ValueType)GCHandle.FromIntPtr(address);
		}
		return null;
	}

	/// <summary>
	/// Returns the handle of the module that contains ThisModule, which is the module this code is
	/// compiled into.
	/// </summary>
	[DebuggerStepThrough]
	internal static System.ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the numeric value of methodToken as a metadata method token. It resolves the token
	/// against this module's handle and returns the resolved method's native function pointer.
	/// </summary>
	[DebuggerStepThrough]
	internal static delegate*<void*> ResolveMethodToken(delegate*<void*> methodToken)
	{
		IntPtr functionPointer;
		RuntimeMethodHandle methodHandle;
		ModuleHandle module;
		module = GetThisModuleHandle();
		methodHandle = module.ResolveMethodHandle((int)(uint)(methodToken));
		functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)(uint)(functionPointer.ToPointer());
	}
}
}

namespace CrtImplementationDetails
{
	/// <summary>
	/// A single int read as a GCHandle value. Methods here cast LanguageSupport* to
	/// NativeHandleCell*, so both types must keep this one-int layout.
	/// </summary>
	internal struct LanguageSupport { public int handle; }
	/// <summary>
	/// The cell's int holds the numeric value of a GCHandle, written by AllocNativeHandle and
	/// zeroed by FreeNativeHandle.
	/// </summary>
	internal struct NativeHandleCell { public int handle; }
	/// <summary>
	/// An int of zero means no handle, as ResolveGCHandleValue shows.
	/// </summary>
	internal struct GcHandleValue { public int handle; }
	/// <summary>
	/// Three-step progress marker used by the progress fields. The Reset* methods assign only
	/// NotStarted.
	/// </summary>
	internal static class Progress
	{
		internal enum State { NotStarted, Started, Initialized }
	}
	/// <summary>
	/// Empty class whose only role is to serve as the type whose Module GetThisModuleHandle reads.
	/// </summary>
	internal static class ThisModule { }
}
