// Stand-in for the C runtime and C++ standard library types that the engine's module glue
// (QuataTia.AVT/CrtImplementationDetails/Module1.cs) declares; nothing calls them at run time.
namespace std
{
    /// <summary>
    /// Seven int fields and no members, unlike std::basic_string, which holds text and has size and
    /// access members.
    /// </summary>
    public struct basic_string { public int a, b, c, d, e, f, g; }
    public struct NativeBuffer { public int allocator, first, last, end; }
    public struct IntBuffer { public int allocator, first, last, end; }
    public struct ReportInfoBuffer { public int allocator, first, last, end; }
    public struct RiskCategoryBuffer { public int allocator, first, last, end; }
    public struct ReportInfoAllocator { public int a; }
    public struct IntAllocator { public int a; }
    public struct RiskCategoryAllocator { public int a; }
    public struct exception { public int vtable, what, doFree; }
    public struct logic_error { public exception e; public basic_string message; }
    public struct ios_base { public int a; }
    public struct p { public int a; }
    public struct q { public int a; }
    public struct r { public int a; }
    public struct u { public int a; }
}

public struct _s__ThrowInfo { public uint attributes, pmfnUnwind, pForwardCompat, pCatchableTypeArray; }
public struct _EXCEPTION_POINTERS { public System.IntPtr ExceptionRecord, ContextRecord; }
public enum __enative_startup_state { __uninitialized, __initializing, __initialized }
