/*
 * Loads a native library by path in the constructor and hands out its exported functions as
 * delegates of a type the caller picks. Dispose frees the library and zeroes the handle. A
 * delegate taken from it points into the library and must not be called after Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace MeCabWrapper
{
    /// <summary>
    /// ネイティブ DLL をパス指定で読み込み、関数をデリゲートとして取り出す。
    /// Dispose may run twice (explicitly and by using); the library is freed once.
    /// </summary>
    class UnManagedDll : IDisposable
    {
        private IntPtr moduleHandle;

        public UnManagedDll(string lpFileName)
        {
            moduleHandle = NativeMethods.LoadLibrary(lpFileName);
            // A zero handle means the load failed, for example because the file or one of its
            // dependencies is missing; only the path is reported, not the Windows error code.
            if (moduleHandle == IntPtr.Zero)
            {
                throw new DllNotFoundException(lpFileName);
            }
        }

        public T GetProcDelegate<T>(string method) where T : class
        {
            // The name is looked up as ANSI with ExactSpelling, so it must match the exported name
            // exactly.
            IntPtr methodHandle = NativeMethods.GetProcAddress(moduleHandle, method);
            if (methodHandle == IntPtr.Zero)
            {
                throw new EntryPointNotFoundException(method);
            }
            return Marshal.GetDelegateForFunctionPointer(methodHandle, typeof(T)) as T;
        }

        public void Dispose()
        {
            if (moduleHandle != IntPtr.Zero)
            {
                NativeMethods.FreeLibrary(moduleHandle);
                moduleHandle = IntPtr.Zero;
            }
        }

        private static class NativeMethods
        {
            [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern IntPtr LoadLibrary(string lpFileName);
            [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true)]
            internal static extern IntPtr GetProcAddress(IntPtr hModule, string procName);
            [DllImport("kernel32")]
            internal static extern bool FreeLibrary(IntPtr hModule);
        }
    }
}
