/*
 * Connects native callers to a managed MSGraph object and provides the startup, shutdown and
 * memory helpers that a mixed managed and native module needs. Native structures keep a GCHandle
 * as a 32-bit integer in their first field. An Alloc method creates an empty handle, Set fills its
 * target, Get reads it back, and Free releases it and zeroes the field. MSGraphNativeProxy owns a
 * heap-allocated MSGraphCliProxy, and each NativeProxy call forwards through it only when that
 * pointer is non-null. Startup and unload share the static flags, the ev counter and the lock
 * reference count, while the other helpers read native layouts at fixed byte offsets.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Threading;

 internal partial class Module1
{
    /// <summary>
    /// Each of these statics carries FixedAddressValueType, so its storage stays at one address for
    /// its lifetime. The Reset methods below return each field to NotStarted, 0 or false.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress vtablesProgress;

    /// <summary>
    /// The first DomainUnload that gets past the initialized check sets this to 1.
    /// Interlocked.Exchange on it lets that cleanup run at most once until ResetUninitialized
    /// clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int uninitialized;

    [FixedAddressValueType]
    internal static b.Progress nativeProgress;

    /// <summary>
    /// DomainUnload does nothing while this is 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int initialized;

    [FixedAddressValueType]
    internal static b.Progress perProcessProgress;

    [FixedAddressValueType]
    internal static bool isDefaultDomain;

    [FixedAddressValueType]
    internal static b.Progress perAppDomainProgress;

    /// <summary>
    /// _initatexit_app_domain sets this equal to __onexitbegin_app_domain, so a fresh list has
    /// begin equal to end. Both hold the EncodePointer form of the block address.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// GetLockHandle reads this as a GCHandle value, and null means no handle. SetLockObject clears
    /// it before passing the new object to kc.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* lockHandle;

    /// <summary>
    /// Counts ConstructLock calls not yet matched by DestructLock. ke runs when the count drops
    /// back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockRefCount;

    /// <summary>
    /// _initatexit_app_domain sets this to 32, because its 128-byte block holds 32 slots of 4
    /// bytes.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// The at-exit list roots are stored in EncodePointer form. Any code that reads
    /// __onexitbegin_app_domain or fl must pass the value through DecodePointer before
    /// dereferencing it.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyExceptionObject(std.ad* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetExceptionText(std.ad* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ConstructExceptionObject(
        std.ad* p0,
        sbyte* p1,
        sbyte* p2,
        sbyte* p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetExceptionText2(std.ad* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetExceptionText3(std.ad* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetExceptionText4(std.ad* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ConstructExceptionObjectShort(
        std.ad* p0,
        sbyte* p1,
        sbyte* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetLocalTime(_SYSTEMTIME* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, uint p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(
        __std_exception_data* p0,
        __std_exception_data* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ConstructMimeMessage(
        Galtarix.MimeMessage* p0,
        std.q* p1,
        std.q* p2,
        std.q* p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe obdera.util.z* GetMimeMessageBody(Galtarix.MimeMessage* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetMimeMessageText(Galtarix.MimeMessage* p0, std.q* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WriteTrace(sbyte* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WriteError(sbyte* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsTraceEnabled();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AddRefResult(obdera.Result* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseResult(obdera.Result* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe obdera.Result* ReadMessageData(
        obdera.tn.Message* p0,
        obdera.Result* p1,
        void* p2,
        long p3,
        int p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseSharedObject(obdera.util.SharedObject* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseHandleObject(obdera.util.HandleObject* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DecrementCounter(int* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe obdera.Result* SetResultText(obdera.Result* p0, std.q* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe obdera.Result* AppendResultText(obdera.Result* p0, std.q* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe obdera.osal.File* DestroyFile(obdera.osal.File* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe obdera.Result* OpenFile(
        obdera.osal.File* p0,
        obdera.Result* p1,
        obdera.util.ConstCString p2,
        int p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe obdera.Result* WriteFile(
        obdera.osal.File* p0,
        obdera.Result* p1,
        void* p2,
        int p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IsFileOpen(obdera.osal.File* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CloseFile(
        obdera.osal.File* p0,
        [MarshalAs(UnmanagedType.U1)] bool p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(
        void* p0,
        void* p1,
        uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FreeBlock(void* p0, uint p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ab* AssignWideString(std.ab* p0, obdera.util.ConstCString p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.q* AssignNarrowString(std.q* p0, char* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsFailureCode(obdera.ResultCode* s)
    {
        // Result codes keep a severity in bits 30 and 31. Only 2 and 3 count as failure, so
        // 0x40000000 gives 1, which is not a failure, while 0xC0000000 gives 3, which
        // is a failure.
        return ((*(int*)s >>> 30) & 3) > 1;
    }

    /// <summary>
    /// The second word of a result decides whether ReleaseResult runs. A zero there leaves the
    /// result untouched, so a result that never took a reference is not released.
    /// </summary>
    internal static unsafe void DestroyResult(obdera.Result* s)
    {
        if (*(int*)((byte*)s + 4) != 0)
        {
            ReleaseResult(s);
        }
    }

    internal static unsafe obdera.Result* AssignResult(obdera.Result* s, obdera.Result* Res)
    {
        // The old reference in s is dropped before s is overwritten. Copying first would lose the
        // old second word and leave that reference unreleased.
        DestroyResult(s);
        *(int*)s = *(int*)Res;
        uint result = *(uint*)((byte*)Res + 4);
        // The code and payload are always copied, but the extra reference only when Res holds
        // one. If Res holds none, s is left holding none.
        *(uint*)((byte*)s + 4) = result;
        if (result != 0)
        {
            AddRefResult(s);
        }
        return s;
    }

    /// <summary>
    /// Builds a 108-byte native block and fills it from the managed context at fixed offsets.
    /// Strings go at 0, 24, 48 and 84, with ExpiresOn at 72, ExpiresIn at 76 and statusCode at 80.
    /// The numeric values are cast to 32-bit int fields.
    /// </summary>
    internal static unsafe c.AuthenticationContext* ToNativeContext(MilaTor.AuthenticationContext ctx)
    {
        c.AuthenticationContext* ptr = (c.AuthenticationContext*)@new(108U);
        c.AuthenticationContext* result;
        bool constructed = false;
        try
        {
            if (ptr != null)
            {
                result = gb(ptr);
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            // constructed becomes true only after gb returns. If gb throws, this frees the raw
            // block with the same 108-byte size, and the exception continues to the caller.
            if (!constructed)
            {
                delete((void*)ptr, 108U);
            }
        }
        // Each string field spans 24 bytes, so the three strings fill 0 to 71 and the ints fill 72
        // to 83. statusMessage then starts at 84 and ends exactly at 108.
        UtilCli.Convert2Std(ctx.AccessToken, (std.q*)result);
        UtilCli.Convert2Std(ctx.RefreshToken, (std.q*)((byte*)result + 24));
        UtilCli.Convert2Std(ctx.uniqueId, (std.q*)((byte*)result + 48));
        *(int*)((byte*)result + 76) = (int)ctx.ExpiresIn;
        *(int*)((byte*)result + 72) = (int)ctx.ExpiresOn;
        *(int*)((byte*)result + 80) = (int)ctx.statusCode;
        UtilCli.Convert2Std(ctx.statusMessage, (std.q*)((byte*)result + 84));
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetBitReferenceValue(std.aa.reference* s)
    {
        // The reference is two words: a pointer to the bit set at offset 0 and the bit index at
        // offset 4.
        uint bitIndex = *(uint*)((byte*)s + 4);
        std.aa* value = *(std.aa**)s;
        // 8192 bits is 128 words of 64 bits (1024 bytes). Indexes at or above that are passed to
        // gs before the read.
        if (bitIndex >= 8192U)
        {
            gs(value);
        }
        // The bit is read from the 64-bit word at byte offset (index >> 6) * 8, and C# masks a
        // long shift count to its low 6 bits. For example, index 70 reads word 1 at byte 8 and
        // tests bit 6.
        return (1L << (int)bitIndex & *(long*)((byte*)value + (bitIndex >> 6) * 8U)) != 0L;
    }

    internal static unsafe void DestroyBitReference(std.aa.reference* s)
    {
    }

    /// <summary>
    /// The uint at offset 20 decides where the characters live. At 16 or more, the first field is a
    /// pointer to them; below 16, they start at s itself. Either way the result points at the first
    /// character.
    /// </summary>
    internal static unsafe sbyte* GetStringData(std.q* s)
    {
        sbyte* ptr = (sbyte*)s;
        if (*(uint*)((byte*)s + 20) >= 16U)
        {
            ptr = *(sbyte**)s;
        }
        return ptr;
    }

    internal static unsafe void DestroyStringValue(std.af* s)
    {
    }

    internal static unsafe void DestroyStringBuffer(std.ai._Bxty* s)
    {
    }

    internal static unsafe uint GetStringMaxSize(std.q* s)
    {
        // A fixed limit equal to int.MaxValue, independent of s.
        return 2147483647U;
    }

    /// <summary>
    /// Requests 35 extra bytes so the result can be rounded up to a 32-byte boundary with at least
    /// 4 bytes free below it, where the raw address is stored. For example, raw 0x1004 gives
    /// (0x1004 + 35) &amp; ~31 = 0x1020, and 0x1004 is written at 0x101C.
    /// </summary>
    internal static unsafe void* AllocateLargeBlock(uint _Bytes)
    {
        uint requestSize = _Bytes + 35U;
        // If adding 35 wraps past uint.MaxValue, the sum comes out no larger than _Bytes, so the
        // request becomes uint.MaxValue. For example, 0xFFFFFFF0 + 35 wraps to 0x13, which this
        // test catches.
        requestSize = ((requestSize <= _Bytes) ? uint.MaxValue : requestSize);
        void* rawBlock = @new(requestSize);
        if (rawBlock != null)
        {
            void* ptr = (void*)(((uint)rawBlock + 35U) & 4294967264U);
            *(uint*)((byte*)ptr - 4) = (uint)rawBlock;
            return ptr;
        }
        // A null block is handed to _invalid_parameter_noinfo_noreturn. The null return after it
        // is reached only if that call comes back.
        _invalid_parameter_noinfo_noreturn();
        return null;
    }

    internal static unsafe void DestroyCliProxy(MSGraphCliProxy* s)
    {
        // Releases the GCHandle in the proxy's first field and zeroes that field.
        // DestroyNativeProxy frees the proxy's memory afterwards.
        FreeGraphHandle((bf*)s);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CliProxyInit(MSGraphCliProxy* s, MSGraphConfig* config, std.q* omessage)
    {
        // Each CliProxy method resolves the MSGraph target from the handle on every call and
        // passes its arguments through unchanged.
        return GetManagedGraph((bf*)s).Init(config, omessage);
    }

    internal static unsafe void* CliProxyTestConnection(MSGraphCliProxy* s, std.q* omessage, [MarshalAs(UnmanagedType.U1)] bool usingROPCGrant)
    {
        return GetManagedGraph((bf*)s).TestConnection(omessage, usingROPCGrant);
    }

    internal static unsafe void CliProxyTryAccessMailbox(MSGraphCliProxy* s, std.q* omessage)
    {
        GetManagedGraph((bf*)s).TryAccessMailbox(omessage);
    }

    [SecuritySafeCritical]
    internal static unsafe MSGraph GetManagedGraph(bf* s)
    {
        // The first 32-bit field is converted back to a GCHandle and its target is cast. An empty
        // target gives null, while a target of another type throws InvalidCastException.
        IntPtr intPtr = new IntPtr(*(int*)s);
        GCHandle gchandle = (GCHandle)intPtr;
        return (MSGraph)gchandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe bf* SetManagedGraph(bf* s, MSGraph t)
    {
        // Changes the target of the handle already stored in s rather than allocating a new one. A
        // zero field makes the GCHandle conversion throw, so AllocGraphHandle must run first.
        IntPtr intPtr = new IntPtr(*(int*)s);
        GCHandle gchandle = (GCHandle)intPtr;
        gchandle.Target = t;
        return s;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeGraphHandle(bf* s)
    {
        IntPtr intPtr = new IntPtr(*(int*)s);
        GCHandle gchandle = (GCHandle)intPtr;
        // The field is zeroed after Free so it no longer carries the released handle value.
        gchandle.Free();
        *(int*)s = 0;
    }

    /// <summary>
    /// Allocates a handle with no target. SetManagedGraph supplies the target later.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe bf* AllocGraphHandle(bf* s)
    {
        *(int*)s = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
        return s;
    }

    internal static unsafe MSGraphNativeProxy* ConstructNativeProxy(MSGraphNativeProxy* s)
    {
        MSGraphCliProxy* ptr = (MSGraphCliProxy*)@new(4U);
        MSGraphCliProxy* result;
        bool constructed = false;
        try
        {
            if (ptr != null)
            {
                result = gz(ptr);
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, 4U);
            }
        }
        *(MSGraphCliProxy**)s = result;
        return s;
    }

    internal static unsafe void DestroyNativeProxy(MSGraphNativeProxy* s)
    {
        // DestroyCliProxy reads the handle from inside the block, so it must run before delete
        // releases that memory.
        MSGraphCliProxy* ptr = *(MSGraphCliProxy**)s;
        if (ptr != null)
        {
            DestroyCliProxy(ptr);
            delete((void*)ptr, 4U);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NativeProxyInit(MSGraphNativeProxy* s, MSGraphConfig* config, std.q* omessage)
    {
        MSGraphCliProxy* proxy = *(MSGraphCliProxy**)s;
        // A missing proxy gives false without reaching managed code. In the same case, the
        // TestConnection variant returns null and TryAccessMailbox does nothing.
        return proxy != null && CliProxyInit(proxy, config, omessage);
    }

    internal static unsafe void* NativeProxyTestConnection(MSGraphNativeProxy* s, std.q* omessage, [MarshalAs(UnmanagedType.U1)] bool usingROPCGrant)
    {
        MSGraphCliProxy* proxy = *(MSGraphCliProxy**)s;
        if (proxy != null)
        {
            return CliProxyTestConnection(proxy, omessage, usingROPCGrant);
        }
        return null;
    }

    internal static unsafe void NativeProxyTryAccessMailbox(MSGraphNativeProxy* s, std.q* omessage)
    {
        MSGraphCliProxy* proxy = *(MSGraphCliProxy**)s;
        if (proxy != null)
        {
            CliProxyTryAccessMailbox(proxy, omessage);
        }
    }

    internal static unsafe char* GetWideStringData(std.ab* s)
    {
        char* ptr = (char*)s;
        // Uses the same layout rule as GetStringData with a threshold of 8. Eight 2-byte chars
        // occupy the same 16 bytes as the 16-unit threshold there.
        if (*(uint*)((byte*)s + 20) >= 8U)
        {
            ptr = *(char**)s;
        }
        return ptr;
    }

    internal static unsafe void DestroyWideStringValue(std.ae* s)
    {
    }

    internal static unsafe void DestroyWideStringBuffer(std.ah._Bxty* s)
    {
    }

    internal static unsafe uint GetWideStringMaxSize(std.ab* s)
    {
        // One below the narrow-string limit.
        return 2147483646U;
    }

    internal static unsafe char* AllocateWideChars(std.ak* s, uint _Count)
    {
        // Counts above int.MaxValue would overflow this doubling, so they request uint.MaxValue
        // instead. Sizes of 4096 bytes and up use the aligned AllocateLargeBlock, smaller non-zero
        // sizes use @new, and zero returns null. For example, 3000 chars is 6000 bytes and goes
        // aligned, while 10 chars is 20 bytes via @new.
        uint byteCount = _Count << 1;
        void* value = _Count > 2147483647U ? AllocateLargeBlock(uint.MaxValue) : ((byteCount >= 4096U)
                ? AllocateLargeBlock(byteCount)
                : ((byteCount != 0)
                    ? @new(byteCount)
                    : null));
        return (char*)value;
    }

    /// <summary>
    /// These helpers never return normally. Each one throws the module load exception built from
    /// its arguments.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        // InitializeUninitializer registers DomainUnload through this.
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [SecuritySafeCritical]
    internal static unsafe Guid ToManagedGuid(_GUID* guid)
    {
        byte* bytes = (byte*)guid;
        // Reads the native GUID layout in place: a 4-byte value at 0, 2-byte values at 4 and 6,
        // then single bytes at 8 to 15. They are passed in the order the Guid constructor takes
        // them.
        return new Guid(*(uint*)guid, *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), *(bytes + 8), *(bytes + 9), *(bytes + 10), *(bytes + 11), *(bytes + 12), *(bytes + 13), *(bytes + 14), *(bytes + 15));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return __scrt_native_dllmain_reason > 1U;
    }

    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(2147483647);
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldInitializeNative()
    {
        // True in two cases: iv() with eu clear, or iw() with fb clear while the native startup
        // state is still uninitialized. NativeExitCallback clears eu and fb and can reset that
        // state.
        return (iv() && !eu) || (iw() && !fb && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeInitialized()
    {
        return es;
    }

    internal static void ResetInitialized()
    {
        initialized = 0;
    }

    /// <summary>
    /// Clearing this lets the Interlocked.Exchange in DomainUnload succeed once more.
    /// </summary>
    internal static void ResetUninitialized()
    {
        uninitialized = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        isDefaultDomain = false;
    }

    internal static void ResetPerAppDomainProgress()
    {
        perAppDomainProgress = b.Progress.NotStarted;
    }

    internal static void ResetPerProcessProgress()
    {
        perProcessProgress = b.Progress.NotStarted;
    }

    internal static void ResetVtablesProgress()
    {
        vtablesProgress = b.Progress.NotStarted;
    }

    internal static void ResetNativeProgress()
    {
        nativeProgress = b.Progress.NotStarted;
    }

    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* s)
    {
        // The message is stored before iz runs. InitializeLanguageSupport reports whatever text
        // was last stored on s, so a failure from here on is described by this stage's message.
        SetErrorMessage((bg*)s, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        iz();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(b.LanguageSupport* s)
    {
        // Same pattern: the message is replaced before DomainUnload is registered.
        SetErrorMessage((bg*)s, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(DomainUnload);
    }

    [SecurityCritical]
    internal static void RunAppExitCallbacks()
    {
        _app_exit_callback();
    }

    [SecurityCritical]
    internal static unsafe int NativeExitCallback(void* cookie)
    {
        // eu and fb are cleared on every path. _cexit and the reset to the uninitialized state
        // happen only while ey is set, and ey is cleared with them so that branch cannot repeat
        // until ey is set again.
        _exit_callback();
        eu = false;
        if (ey)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            ey = false;
        }
        fb = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    [SecurityCritical]
    internal static void DomainUnload(object A_0, EventArgs A_1)
    {
        // The decrement happens before the app exit callbacks run. jq is called only after them,
        // and only when that decrement brought ev to zero.
        if (initialized != 0)
        {
            if (Interlocked.Exchange(ref uninitialized, 1) == 0)
            {
                bool lastDomainUnloaded = Interlocked.Decrement(ref ev) == 0;
                RunAppExitCallbacks();
                if (lastDomainUnloaded)
                {
                    jq();
                }
            }
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void CleanupAfterFailure(b.LanguageSupport* s, Exception innerException)
    {
        try
        {
            // Undoes the increment made in InitializeLanguageSupport and runs the same exit steps
            // as DomainUnload. If this cleanup throws, both errors are wrapped together. A
            // non-Exception throw is wrapped with a null nested exception.
            bool lastUserGone = Interlocked.Decrement(ref ev) == 0;
            RunAppExitCallbacks();
            if (lastUserGone)
            {
                jq();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [SecurityCritical]
    internal static unsafe b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* s)
    {
        // Gives s an empty message handle. SetErrorMessage and GetErrorMessage need it, and
        // DestroyLanguageSupport frees it.
        AllocMessageHandle((bg*)s);
        return s;
    }

    [SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* s)
    {
        FreeMessageHandle((bg*)s);
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void InitializeLanguageSupport(b.LanguageSupport* s)
    {
        bool counted = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetErrorMessage((bg*)s, "The C++ module failed to load.\n");
            // The increment sits in a finally block inside a constrained region, so a thread abort
            // cannot split it from setting counted. Cleanup therefore decrements ev only when it
            // was actually raised.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref ev);
                counted = true;
            }
            // If jn throws, the catch blocks first undo the count when counted is set. They then
            // throw a module load exception whose message is the last text stored on s.
            jn(s);
        }
        catch (Exception exception)
        {
            if (counted)
            {
                CleanupAfterFailure(s, exception);
            }
            ThrowModuleLoadException(GetErrorMessage((bg*)s), exception);
        }
        catch
        {
            if (counted)
            {
                CleanupAfterFailure(s, null);
            }
            ThrowModuleLoadException(GetErrorMessage((bg*)s), null);
        }
    }

    [SecuritySafeCritical]
    internal static unsafe string GetErrorMessage(bg* s)
    {
        // The bg handle methods follow the same pattern as the bf ones for MSGraph, but their
        // target is the error message string.
        IntPtr intPtr = new IntPtr(*(int*)s);
        GCHandle gchandle = (GCHandle)intPtr;
        return (string)gchandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe bg* SetErrorMessage(bg* s, string t)
    {
        IntPtr intPtr = new IntPtr(*(int*)s);
        GCHandle gchandle = (GCHandle)intPtr;
        gchandle.Target = t;
        return s;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeMessageHandle(bg* s)
    {
        IntPtr intPtr = new IntPtr(*(int*)s);
        GCHandle gchandle = (GCHandle)intPtr;
        gchandle.Free();
        *(int*)s = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe bg* AllocMessageHandle(bg* s)
    {
        *(int*)s = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
        return s;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ValueType GetLockHandle()
    {
        // Returns the GCHandle boxed as a ValueType, or null when lockHandle is unset, so callers
        // can tell the two cases apart.
        if (lockHandle != null)
        {
            IntPtr intPtr = new IntPtr(lockHandle);
            return GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void SetLockObject(object value)
    {
        lockHandle = null;
        kc(value);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized()
    {
        // True when kd() returns non-null. The 0 != 0 and 1 != 0 forms are simply false and true.
        return kd() == null ? 0 != 0 : 1 != 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ConstructLock()
    {
        // Only a call that finds no lock creates the object and resets the count, so the count
        // after n calls is n. For example, two calls leave lockRefCount at 2.
        if (!IsLockInitialized())
        {
            SetLockObject(new object());
            lockRefCount = 0;
        }
        lockRefCount++;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void DestructLock()
    {
        // Each call should match one ConstructLock. Reaching 0 calls ke, while a further call
        // takes the count to -1 and does not call ke again.
        lockRefCount--;
        if (lockRefCount == 0)
        {
            ke();
        }
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        // Reports whether a lock exists after ConstructLock. Both at-exit setup methods check this
        // before allocating their lists.
        ConstructLock();
        return IsLockInitialized();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void TerminateLock()
    {
        DestructLock();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        bool flag = true;
        int result = 0;
        // Allocates 128 unmanaged bytes for 32 four-byte slots and stores the encoded address in
        // both fl and fp, so the list starts empty, with fm set to 32. Returns 1 on success and 0
        // when no lock exists, in which case nothing is allocated.
        if (InitializeLock() == flag)
        {
            nint hGlobal = Marshal.AllocHGlobal(128);
            fl = (delegate*<void>*)EncodePointer(hGlobal.ToPointer());
            fp = fl;
            fm = 32U;
            result = 1;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        bool flag = true;
        // Same setup for the app-domain list, except that it returns 1 even when the lock check
        // fails. In that case the list fields stay unchanged.
        if (InitializeLock() == flag)
        {
            nint hGlobal = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(hGlobal.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32U;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        // The incoming pointer's value is treated as a method token of this module. It is resolved
        // through the module holding b.ThisModule, and the method's native entry point comes back
        // as a function pointer.
        ModuleHandle moduleHandle = GetThisModuleHandle();
        RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
