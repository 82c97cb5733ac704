using System;

/// <summary>
/// Starts one scene (office, huecube, highlight or mouselook) and plays it with the commands read from
/// standard input, one a line, until the input ends.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "office";
        if (Array.IndexOf(Host.Scenes, scene) < 0)
        {
            Console.Error.WriteLine("unknown scene " + scene + "; scenes: " + string.Join(", ", Host.Scenes));
            return 1;
        }
        Host host = new Host(scene);
        Console.WriteLine(scene + " scene; commands: wait S, click NAME, press KEY, hold KEY S, axis V S, button NAME, mouse X Y, skip, look");
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(host.Do(line));
        return 0;
    }
}
