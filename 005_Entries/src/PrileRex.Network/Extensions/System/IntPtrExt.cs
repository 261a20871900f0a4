namespace PrileRex.Network.Extensions.System
{
    using global::System;
    using global::System.Runtime.InteropServices;

    public static class IntPtrExt
    {
        /// <summary>
        /// Reads the structure at the pointer.
        /// </summary>
        public static T ToStructure<T>(this IntPtr extensible)
        {
            return (T)Marshal.PtrToStructure(extensible, typeof(T));
        }

        /// <summary>
        /// Reads an array of count structures starting at the pointer.
        /// </summary>
        public static T[] ToStructure<T>(this IntPtr extensible, int count)
        {
            var size = Marshal.SizeOf(typeof(T));
            var result = new T[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = (extensible + i * size).ToStructure<T>();
            }

            return result;
        }

        /// <summary>
        /// Frees memory got from Marshal.AllocHGlobal.
        /// </summary>
        public static void Free(this IntPtr extensible)
        {
            if (extensible != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(extensible);
            }
        }
    }
}
