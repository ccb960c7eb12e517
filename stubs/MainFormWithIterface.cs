// Stand-in for the host program's contract (namespace MainFormWithIterface): the host is not available.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod();
    }

    public class Config
    {
        public Dictionary<string, double> d = new Dictionary<string, double>();
    }

    public static class IDrawMethodExtension
    {
        // Reads the family's numeric settings from the key=value file <family>.ini in the program's folder.
        public static Config config(IDrawMethod method, string family)
        {
            var c = new Config();
            foreach (var line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, family + ".ini")))
            {
                var kv = line.Split('=');
                if (kv.Length == 2) c.d[kv[0].Trim()] = double.Parse(kv[1], CultureInfo.InvariantCulture);
            }
            return c;
        }
    }
}
