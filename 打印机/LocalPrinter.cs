/*
 * Wraps local printer access: the default printer's name comes from a static PrintDocument's
 * settings, the installed list comes from PrinterSettings.InstalledPrinters, and changing the
 * default goes through winspool's SetDefaultPrinter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing;
using System.Runtime.InteropServices;


namespace 打印机
{
    class LocalPrinter
    {
        [DllImport("winspool.drv")]
        public static extern bool SetDefaultPrinter(String Name);

        static PrintDocument fPrintDocument = new PrintDocument(); 

        /**
         * 返回当前默认打印机
         */ 
        public static string DefaultPrinter() {
            return fPrintDocument.PrinterSettings.PrinterName;
        }

        public static bool setDefaultPrinter(string printname)
        {

            return SetDefaultPrinter(printname);
        }

        /**
         * 获取本机的打印机列表
         */ 
        public static List<string> GetLocalPrinters() {
            System.Drawing.Printing.PrinterSettings.StringCollection printers = System.Drawing.Printing.PrinterSettings.InstalledPrinters;

            List<string> ret = new List<string>();
            //默认打印机放在前面
            ret.Add(DefaultPrinter());

            //添加所有的打印机
            foreach (string printer in printers) {
                // The default printer is already first, so this check keeps it from appearing
                // twice; e.g. default B with installed A, B, C gives B, A, C.
                if (!ret.Contains(printer))
                {
                    ret.Add(printer);
                }
            }
            return ret;
        }
    }
}
