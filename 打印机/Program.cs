/*
 * Command-line entry that writes one JSON-shaped line to the console. "list" returns the printer
 * names joined by commas with the default first, and "setting <name>" makes that printer the
 * default and reports whether the call succeeded. A separate method queries Win32_Printer through
 * WMI for names whose driver matches a pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.Collections.Specialized;


namespace 打印机
{
    class Program
    {
        /// <summary> 
        /// 直接根据条件，取得打印列表。
        /// </summary> 
        /// <param name="strDrivername">查询条件</param> 
        public StringCollection GetPrintsWithDrivername(string strDrivername)
        {
            StringCollection printlist = new StringCollection();
            string strPrint = "";
            // An empty string or "*" adds no WHERE clause, so every printer is returned.
            if (strDrivername != "" && strDrivername != "*")
            {
                // Backslashes and single quotes are escaped for the WQL string literal; the value
                // is still a LIKE pattern, so % and _ act as wildcards.
                string escaped = strDrivername == null ? null : strDrivername.Replace("\\", "\\\\").Replace("'", "\\'");
                strPrint = " where DriverName like '" + escaped + "'";
            }
            string strQuery = "SELECT Name FROM Win32_Printer" + strPrint;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(strQuery);
            ManagementObjectCollection searcherInfo = searcher.Get();
            string strName;
            foreach (ManagementObject printInfo in searcherInfo)
            {
                strName = printInfo.Properties["Name"].Value.ToString();
                printlist.Add(strName);
            }
            searcher.Dispose();
            searcherInfo.Dispose();
            return printlist;
        } 
        public static string ret(string code, string msg, string data) {
            // Only data has its backslashes doubled; code and msg are inserted as given.
            return "{\"code\":\"" + code + "\",\"msg\":\"" + msg + "\",\"data\":\"" + data.Replace("\\","\\\\") + "\"}";
        }

        static void Main(string[] args) {
            string retstr = "";
            // args[0] must be present.
            String op = args[0];

            if (op.Equals("list")) {
                List<string> list = LocalPrinter.GetLocalPrinters();
                StringBuilder sb = new StringBuilder();

                foreach (string p in list)
                {
                    sb.Append(p + ",");

                }
                if (sb.Length > 0) {
                    // Drops the trailing comma, e.g. "A,B," becomes "A,B".
                    sb = sb.Remove(sb.Length - 1, 1); 
                }
                retstr = ret("0000", "查询成功", sb.ToString());

            } else if (op.Equals("setting")) {
                string printname = args[1];
                // Appending "" turns the bool into "True" or "False", and that text is also
                // returned as data.
                string result = LocalPrinter.setDefaultPrinter(printname) + "";
                if (result.Equals("True"))
                {
                    retstr = ret("0000", "设置成功", result);
                }
                else
                {
                    retstr = ret("0001", "设置失败", result);
                }
            }
            // Any other op leaves retstr empty, so a blank line is printed.
            Console.WriteLine(retstr);
        }

    }
    
}
