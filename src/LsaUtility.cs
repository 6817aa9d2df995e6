/*
 * Gives a local account a named right: the account name is resolved to its security identifier,
 * the local policy is opened with full access, the right is added, and the handle is closed.
 * Failures surface as Windows error codes; lookup errors come from the last Win32 error, and LSA
 * failures come from their status converted by LsaNtStatusToWinError.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace AdministrationTool
{
    /// <summary>
    /// Grants account rights through the LSA functions of advapi32.
    /// </summary>
    public static class LsaUtility
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_UNICODE_STRING
        {
            /// <summary>
            /// Length and MaximumLength count bytes, not characters.
            /// </summary>
            public ushort Length;
            public ushort MaximumLength;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Buffer;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_OBJECT_ATTRIBUTES
        {
            public int Length;
            public IntPtr RootDirectory;
            public IntPtr ObjectName;
            public int Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        private const int POLICY_ALL_ACCESS = 0x000F0FFF;

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool LookupAccountName(string systemName, string accountName, byte[] sid, ref int sidSize, StringBuilder domainName, ref int domainSize, out int use);

        [DllImport("advapi32.dll")]
        private static extern uint LsaOpenPolicy(IntPtr systemName, ref LSA_OBJECT_ATTRIBUTES objectAttributes, int desiredAccess, out IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern uint LsaAddAccountRights(IntPtr policyHandle, byte[] accountSid, LSA_UNICODE_STRING[] userRights, int countOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaClose(IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern int LsaNtStatusToWinError(uint status);

        /// <summary>
        /// Grants the privilege to the account of this machine; 0, or the Windows error code.
        /// </summary>
        public static long SetRight(string accountName, string privilegeName)
        {
            // Fixed 256-byte SID and 256-character domain buffers; their sizes are passed by
            // reference as the capacity limits.
            byte[] sid = new byte[256];
            int sidSize = sid.Length;
            StringBuilder domainName = new StringBuilder(256);
            int domainSize = domainName.Capacity;
            int use;
            // A null system name looks the account up on the local machine.
            if (!LookupAccountName(null, accountName, sid, ref sidSize, domainName, ref domainSize, out use))
            {
                return Marshal.GetLastWin32Error();
            }

            // All attribute members stay zero.
            LSA_OBJECT_ATTRIBUTES attributes = new LSA_OBJECT_ATTRIBUTES();
            IntPtr policyHandle;
            uint status = LsaOpenPolicy(IntPtr.Zero, ref attributes, POLICY_ALL_ACCESS, out policyHandle);
            if (status == 0)
            {
                // UTF-16 uses two bytes per character, and MaximumLength adds two more for the
                // terminator: a 10-character name gives 20 and 22.
                LSA_UNICODE_STRING[] rights = { new LSA_UNICODE_STRING { Buffer = privilegeName, Length = (ushort)(privilegeName.Length * 2), MaximumLength = (ushort)(privilegeName.Length * 2 + 2) } };
                status = LsaAddAccountRights(policyHandle, sid, rights, 1);
                // The handle is closed only on this path, since it is opened only when status is
                // 0.
                LsaClose(policyHandle);
            }
            // A status of 0 maps to 0, so success returns 0.
            return LsaNtStatusToWinError(status);
        }
    }
}
