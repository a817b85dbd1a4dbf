using System.Diagnostics;
using System.Text.RegularExpressions;

// Runs the host as a player does: the commands go to its standard input, and what it prints comes back.
static class Host {
    public static string Play(params string[] commands) {
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"") {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        using var process = Process.Start(start);
        var log = process.StandardError.ReadToEndAsync();
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        log.Wait();
        return output;
    }

    // From the title screen into a level, through the tutorial and the countdown of its first round (6.5 s at the longest).
    public static string[] IntoLevel(int level, params string[] then) => new[] {
        "key Space", "call TitleMenu.openLevel", "call LevelSelection.selectLevel" + level, "call LevelSelection.startLevel",
        "seconds 2.5", "key Space", "seconds 6.6",
    }.Concat(then).ToArray();

    // The value of a field, or of a static, in each print in order: "CanvasGroup.alpha", "Time.timeScale".
    public static List<string> Values(this string output, string field) =>
        Regex.Matches(output, @"^\s*" + Regex.Escape(field) + " = (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value.TrimEnd('\r')).ToList();

    // "True" or "False" for each print of the object.
    public static List<string> Active(this string output, string path) =>
        Regex.Matches(output, "^" + Regex.Escape(path) + @": active (\w+)", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToList();

    public static List<string> Positions(this string output, string path) =>
        Regex.Matches(output, "^" + Regex.Escape(path) + @": .*position (\(.*\))", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToList();
}
