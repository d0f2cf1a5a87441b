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
            int NowSytemBit;
            try
            {
                string addressWidth = string.Empty;
                System.Management.ConnectionOptions conn = new System.Management.ConnectionOptions();
                System.Management.ManagementScope __scope = new System.Management.ManagementScope("\\\\localhost", conn);
                System.Management.ObjectQuery __query = new System.Management.ObjectQuery("select AddressWidth from Win32_Processor");
                System.Management.ManagementObjectSearcher __searcher = new System.Management.ManagementObjectSearcher(__scope, __query);
                System.Management.ManagementObjectCollection __cimobjc = __searcher.Get();
                foreach (var __item in __cimobjc)
                {
                    addressWidth = ((System.Management.ManagementObject)__item)["AddressWidth"].ToString();
                }
                NowSytemBit = int.Parse(addressWidth);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                NowSytemBit = 32;
            }
            return NowSytemBit;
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
