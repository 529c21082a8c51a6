/*
 * Writes one value into the Property table of a Windows Installer package through the native
 * msi.dll API. SetMSIProperty opens the package in direct mode, selects the Value column of the
 * row whose Property matches the given name, overwrites it and commits. It closes the record,
 * parameter, view and database handles it opened and prints a console line after each successful
 * step.
 */
using System;
using System.Runtime.InteropServices;

namespace PrintManager.MSI
{
    public class MSIHelpers
    {
        /// <summary>
        /// These are property names that callers can pass as the name argument of SetMSIProperty.
        /// </summary>
        public const String MSI_PROPERTY_PRINTER_NAME = "PM_PRINTER_NAME";
        public const String MSI_PROPERTY_WEB_URL = "PM_URL";

        /// <summary>
        /// MSIDBOPEN_DIRECT opens the database read/write without a transaction and is passed
        /// through IntPtr as the persist argument. MSIMODIFY_UPDATE rewrites a fetched record in
        /// place.
        /// </summary>
        private const uint MSIDBOPEN_DIRECT = 2;
        private const int MSIMODIFY_UPDATE = 2;
        private const uint ERROR_SUCCESS = 0;

        [DllImport("msi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint MsiOpenDatabase(
            [MarshalAs(UnmanagedType.LPWStr)] string szDatabasePath,
             IntPtr phPersist,
            out IntPtr phDatabase);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern int MsiDatabaseOpenView(IntPtr hDatabase,
            [MarshalAs(UnmanagedType.LPWStr)] string szQuery, out IntPtr phView);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern int MsiViewExecute(IntPtr hView, IntPtr hRecord);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern uint MsiViewFetch(IntPtr hView, out IntPtr hRecord);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr MsiCreateRecord(uint cParams);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern int MsiRecordSetString(IntPtr hRecord, int iField,
            [MarshalAs(UnmanagedType.LPWStr)] string szValue);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern int MsiViewModify(IntPtr hView, int eModifyMode, IntPtr hRecord);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern uint MsiDatabaseCommit(
            IntPtr hAny
            );

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern uint MsiCloseHandle(
            IntPtr hAny
            );

        /// <summary>
        /// Returns true only if the row was found, updated and committed. A name with no existing
        /// row makes MsiViewFetch fail, so nothing is inserted and the result is false.
        /// </summary>
        public static bool SetMSIProperty(string MSIfilePath, string name, string value)
        {
            bool isSetMSIPropSuccess = false;

            IntPtr databaseHandle = IntPtr.Zero;
            if (MsiOpenDatabase(MSIfilePath, new IntPtr(MSIDBOPEN_DIRECT), out databaseHandle) == ERROR_SUCCESS)
            {
                Console.WriteLine("Opened Install Package");

                IntPtr viewHandle = IntPtr.Zero;
                if (MsiDatabaseOpenView(databaseHandle, "SELECT `Value` FROM `Property` WHERE `Property`=?", out viewHandle) == ERROR_SUCCESS)
                {
                    Console.WriteLine("Created View");
                    // This one-field record binds the name to the single ? parameter in the query.
                    IntPtr paramHandle = MsiCreateRecord(1);
                    MsiRecordSetString(paramHandle, 1, string.Format("{0}", name));
                    if (MsiViewExecute(viewHandle, paramHandle) == ERROR_SUCCESS)
                    {
                        Console.WriteLine("Executed View");
                        IntPtr recordHandle = IntPtr.Zero;
                        if (MsiViewFetch(viewHandle, out recordHandle) == ERROR_SUCCESS)
                        {
                            Console.WriteLine("Fetched first record in view");
                            // Field 1 is the Value column because the query selects only that
                            // column.
                            if (MsiRecordSetString(recordHandle, 1, string.Format("{0}", value)) == ERROR_SUCCESS)
                            {
                                Console.WriteLine("Updated record in view");
                                if (MsiViewModify(viewHandle, MSIMODIFY_UPDATE, recordHandle) == ERROR_SUCCESS)
                                {
                                    isSetMSIPropSuccess = true;
                                    Console.WriteLine("Saved updated record");

                                }
                            }

                            MsiCloseHandle(recordHandle);
                            recordHandle = IntPtr.Zero;
                        }
                    }

                    if (paramHandle != IntPtr.Zero)
                    {
                        MsiCloseHandle(paramHandle);
                    }

                    MsiCloseHandle(viewHandle);
                    viewHandle = IntPtr.Zero;
                }

                // The commit runs only after a successful update, and a failed commit turns the
                // result back to false.
                if (isSetMSIPropSuccess)
                {
                    if (MsiDatabaseCommit(databaseHandle) != ERROR_SUCCESS)
                    {
                        isSetMSIPropSuccess = false;
                    }
                }

                if (databaseHandle != IntPtr.Zero)
                {
                    MsiCloseHandle(databaseHandle);
                }

            }
            Marshal.GetLastWin32Error();
            return isSetMSIPropSuccess;
        }
    }
}
