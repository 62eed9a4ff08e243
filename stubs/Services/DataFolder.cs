// Shared by the stand-ins: the folder that keeps their files, named by the environment variable
// GYMAPP_DATA (default: data/ in the working directory), read at each call.
using System;
using System.IO;

namespace Services
{
    public static class DataFolder
    {
        public static string PathOf(params string[] parts)
        {
            var root = Environment.GetEnvironmentVariable("GYMAPP_DATA");
            if (string.IsNullOrEmpty(root))
                root = "data";
            var path = Path.GetFullPath(Path.Combine(root, Path.Combine(parts)));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }
    }
}
