/*
 * Copies CustomSDK.dll from an install directory found in the local machine registry into a
 * relative skp folder. Main asks GetOSBit for the processor address width over WMI, picks the
 * plain or WOW6432Node registry path by that width, then reads installdir and copies the file.
 * Either method prints any exception to the console instead of throwing it.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.IO;

namespace 税控驱动复制
{
    class Program
    {
        public static int GetOSBit()
        {
            int systemBit;
            try
            {
                string addressWidth = string.Empty;
                System.Management.ConnectionOptions conn = new System.Management.ConnectionOptions();
                System.Management.ManagementScope scope = new System.Management.ManagementScope("\\\\localhost", conn);
                System.Management.ObjectQuery query = new System.Management.ObjectQuery("select AddressWidth from Win32_Processor");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
                System.Management.ManagementObjectCollection processors = searcher.Get();
                foreach (var processor in processors)
                {
                    // With several processors, only the last one's width is kept.
                    addressWidth = processor["AddressWidth"].ToString();
                }
                // If no processor is returned, addressWidth stays empty and int.Parse throws, so
                // the catch falls back to 32.
                systemBit = int.Parse(addressWidth);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                systemBit = 32;
            }
            return systemBit;
        }
        static void Main(string[] args)
        {
            try
            {
                string reg;
                if (GetOSBit() == 32)
                {
                    reg = @"SOFTWARE\skfpkprj\skfpkprj\";
                }
                else
                {
                    reg = @"SOFTWARE\WOW6432Node\skfpkprj\skfpkprj\";
                }
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(reg);
                object objinstalldir = rk.GetValue("installdir");
                if (objinstalldir != null)
                {
                    string path = objinstalldir.ToString() + "/CustomSDK.dll";
                    // The destination is relative to the working directory, and true overwrites an
                    // existing copy.
                    File.Copy(path, "skp/CustomSDK.dll", true);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
    }
}
