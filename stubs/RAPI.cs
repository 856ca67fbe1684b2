// Stand-in for the bridge (RAPI) to a cradled Windows Mobile device, which this machine lacks.
// The device is this machine: its registry is this user's registry, where the device program
// writes its options, and it counts as cradled while Software\Evravel\ToDoList holds filepath.
// Files are copied for real between the device paths and the PC paths.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace TodoList_for_PC
{
    public static class RAPI
    {
        private const String devicekey = "Software\\Evravel\\ToDoList";
        private static Dictionary<UInt32, RegistryKey> openkeys = new Dictionary<UInt32, RegistryKey>();
        private static UInt32 nextkey = 1;

        /// <summary>
        /// Zero while no device is cradled.
        /// </summary>
        public static IntPtr CeGetDeviceId()
        {
            return new IntPtr(InitRapi() ? 1 : 0);
        }

        public static Boolean InitRapi()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(devicekey))
            {
                return key != null && key.GetValue("filepath") != null;
            }
        }

        public static void UninitRapi()
        {
        }

        public static Boolean FileExist(String devicefile)
        {
            return File.Exists(devicefile);
        }

        public static void CopyFileFromPDA(String devicefile, String pcfile)
        {
            File.Copy(devicefile, pcfile, true);
        }

        public static void UploadFile(String pcfile, String devicefile)
        {
            File.Copy(pcfile, devicefile, true);
        }

        /// <summary>
        /// The callers open keys under HKEY_CURRENT_USER (0x80000001) only; gives 0 when the key
        /// does not exist.
        /// </summary>
        public static UInt32 OpenKey(UInt32 hkey, String subkey)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(subkey);
            if (key == null)
            {
                return 0;
            }
            openkeys[nextkey] = key;
            return nextkey++;
        }

        /// <summary>
        /// String.Empty when the key or the value is missing.
        /// </summary>
        public static String ReadRegString(UInt32 hkey, String name)
        {
            if (!openkeys.ContainsKey(hkey))
            {
                return String.Empty;
            }
            return Convert.ToString(openkeys[hkey].GetValue(name, String.Empty));
        }

        public static void CloseKey(UInt32 hkey)
        {
            if (openkeys.ContainsKey(hkey))
            {
                openkeys[hkey].Close();
                openkeys.Remove(hkey);
            }
        }
    }
}
