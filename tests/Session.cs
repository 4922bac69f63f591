using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

/// <summary>
/// Runs the example as a child process on its own save file: typed commands in (one a line, or
/// separated by ';'), then what `show` printed and the save file it left.
/// </summary>
public class Session
{
    public string Output;
    public string Errors;
    public JsonNode Save;

    [ModuleInitializer]
    internal static void InProcessSave()
    {
        Environment.SetEnvironmentVariable("MINER_PREFS", NewFile());
    }

    /// <summary>A fresh save file's path.</summary>
    public static string NewFile()
    {
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    }

    /// <summary>A save file: ints, floats and strings by the C# type of each value.</summary>
    public static string Prefs(params (string key, object value)[] values)
    {
        var store = new JsonObject { ["ints"] = new JsonObject(), ["floats"] = new JsonObject(), ["strings"] = new JsonObject() };
        foreach (var (key, value) in values)
            store[value is int ? "ints" : value is float ? "floats" : "strings"][key] = JsonValue.Create(value);
        return store.ToJsonString();
    }

    /// <summary>Today's daily reward taken, so that no reward shows.</summary>
    public static readonly (string, object) Today = ("lastDayLoginTime", Ago(0));

    public static string Ago(double seconds)
    {
        return DateTime.Now.AddSeconds(-seconds).ToString("yyyy-MM-dd HH:mm:ss");
    }

    public static Session Run(string commands, string save = null, string lang = "en_US.UTF-8", string file = null)
    {
        file = file ?? NewFile();
        if (save != null) File.WriteAllText(file, save);
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
        };
        start.Environment["MINER_PREFS"] = file;
        start.Environment["LANG"] = lang;
        start.Environment.Remove("LC_ALL");
        using var process = Process.Start(start);
        // The game saves once a second: the last second lets it save what the commands did.
        process.StandardInput.Write(commands.Replace(";", "\n") + "\nwait 1.1\nquit\n");
        process.StandardInput.Close();
        var errors = process.StandardError.ReadToEndAsync();
        var session = new Session { Output = process.StandardOutput.ReadToEnd() };
        process.WaitForExit();
        session.Errors = errors.Result;
        session.Save = JsonNode.Parse(File.ReadAllText(file));
        return session;
    }

    public int Int(string key) { return Save["ints"][key]?.GetValue<int>() ?? 0; }
    public float Float(string key) { return Save["floats"][key]?.GetValue<float>() ?? 0; }
    public string Str(string key) { return Save["strings"][key]?.GetValue<string>(); }

    /// <summary>What the last `show` printed for the object at path, or null.</summary>
    public string Line(string path)
    {
        return Output.Split('\n').LastOrDefault(l => l.StartsWith(path + ":") || l.StartsWith(path + " ") || l == path);
    }

    /// <summary>What the last full `show` printed.</summary>
    public string Screen { get { return Output.Substring(System.Math.Max(0, Output.LastIndexOf("Main Camera ("))); } }

    public string Text(string path)
    {
        var line = Line(path);
        return line == null || !line.StartsWith(path + ": ") ? null : line.Substring(path.Length + 2).Replace(" [disabled]", "");
    }
}
