/*
 * Runs three built .NET Framework executables under mono as child processes and checks their
 * output and side effects. Each test first prepares inputs, such as a temp working directory, a
 * fake registry tree or print queues, then calls Run, which fails the test on a nonzero exit code
 * and returns the trimmed stdout. The logger and printer tests change state outside the temp
 * folders: a log file under the build output, and the system's print queues.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class ProgramsTest
{
    /// <summary>
    /// Climbs four levels up from the test binary folder; the program paths below are resolved
    /// against it.
    /// </summary>
    static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    const string Copier = "税控驱动复制/bin/Debug/net48/税控驱动复制.exe";
    const string Logger = "日志记录/bin/Debug/net48/日志记录.exe";
    const string Printer = "打印机/bin/Debug/net48/打印机.exe";

    /// <summary>
    /// The program path resolves against Root, while cwd is where it runs. Stdout is read to the
    /// end before WaitForExit, so a full pipe cannot stall the child.
    /// </summary>
    static string Run(string program, string cwd, string registry, params string[] args)
    {
        var start = new ProcessStartInfo("mono") { WorkingDirectory = cwd, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(Root, program));
        foreach (string arg in args)
        {
            start.ArgumentList.Add(arg);
        }
        if (registry != null)
        {
            start.Environment["MONO_REGISTRY_PATH"] = registry;
        }
        using Process process = Process.Start(start);
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.Equal(0, process.ExitCode);
        return output.TrimEnd();
    }

    [Fact]
    public void CopierCopiesCustomSdkFromInstallDir()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        string install = Directory.CreateDirectory(Path.Combine(dir, "install")).FullName;
        byte[] sdk = { 77, 90, 0, 1, 255 };
        File.WriteAllBytes(Path.Combine(install, "CustomSDK.dll"), sdk);
        // In Mono's file-backed registry each key is a folder with a values.xml file; here the
        // installdir value points at the install folder.
        string key = Directory.CreateDirectory(Path.Combine(dir, "registry/LocalMachine/software/skfpkprj/skfpkprj")).FullName;
        File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"installdir\" type=\"string\">" + install + "</value></values>");
        Directory.CreateDirectory(Path.Combine(dir, "skp"));
        Run(Copier, dir, Path.Combine(dir, "registry"));
        Assert.Equal(sdk, File.ReadAllBytes(Path.Combine(dir, "skp/CustomSDK.dll")));
    }

    [Fact]
    public void CopierWithoutRegistryKeyCopiesNothing()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(dir, "skp"));
        // With no key, the copier prints a NullReferenceException yet still exits 0, as Run
        // requires.
        Assert.Contains("System.NullReferenceException", Run(Copier, dir, Path.Combine(dir, "registry")));
        Assert.Empty(Directory.GetFiles(Path.Combine(dir, "skp")));
    }

    [Fact]
    public void LoggerWritesEntriesAtKnownLevelsOnly()
    {
        // The log sits beside the executable, not in the working directory, so it is cleared first
        // to count only these entries.
        string log = Path.Combine(Root, "日志记录/bin/Debug/net48/log/daltato.log");
        if (File.Exists(log))
        {
            File.Delete(log);
        }
        string dir = Directory.CreateTempSubdirectory().FullName;
        Run(Logger, dir, null, "debug", "主线程", "发票 No.7 已开具");
        Run(Logger, dir, null, "error", "worker-2", "second entry");
        // trace is not written, so two lines are expected.
        Run(Logger, dir, null, "trace", "worker-3", "not written");
        string[] lines = File.ReadAllLines(log);
        Assert.Equal(2, lines.Length);
        Assert.EndsWith(" [主线程] DEBUG daltato - 发票 No.7 已开具", lines[0]);
        Assert.EndsWith(" [worker-2] ERROR daltato - second entry", lines[1]);
    }

    [Fact]
    public void PrinterSettingMakesQueueDefaultAndListsItFirst()
    {
        foreach (string queue in new[] { "tq_a", "tq_b" })
        {
            Process.Start("lpadmin", "-p " + queue + " -E -v file:///dev/null").WaitForExit();
        }
        const string set = "{\"code\":\"0000\",\"msg\":\"设置成功\",\"data\":\"True\"}";
        Assert.Equal(set, Run(Printer, Root, null, "setting", "tq_a"));
        Assert.Equal(set, Run(Printer, Root, null, "setting", "tq_b"));
        string list = Run(Printer, Root, null, "list");
        // tq_b was set last, so it leads the comma-separated list.
        Assert.StartsWith("{\"code\":\"0000\",\"msg\":\"查询成功\",\"data\":\"tq_b,", list);
        Assert.Contains(",tq_a", list);
        Assert.Equal("{\"code\":\"0001\",\"msg\":\"设置失败\",\"data\":\"False\"}", Run(Printer, Root, null, "setting", "no_such_queue"));
        // The failed setting left the list unchanged.
        Assert.Equal(list, Run(Printer, Root, null, "list"));
    }
}
