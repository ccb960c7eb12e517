// Does the host program's part: reads one draw's parameters, calls the plug-in and prints the drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Mrx.Plugin;

class Program
{
    static void Main(string[] args)
    {
        var s = new Dictionary<string, string>();
        var d = new Dictionary<string, double>();
        // Splits each line at its first '=' only, so a value may itself contain '='; lines with no
        // '=' are dropped.
        foreach (var kv in File.ReadAllLines(args[0], Encoding.UTF8).Select(l => l.Split(new[] { '=' }, 2)).Where(kv => kv.Length == 2))
        {
            // A value that parses as an invariant-culture float goes to d, and anything else goes
            // to s, with key and value trimmed. A repeated key keeps its last value in that
            // dictionary.
            if (double.TryParse(kv[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var n)) d[kv[0].Trim()] = n;
            else s[kv[0].Trim()] = kv[1].Trim();
        }
        var (families, draw) = new DrawMethod_SS_Y_NHL.DrawMethod_SS_Y_NHL().DrawMethod();
        // s["族名"] throws if the file has no such key.
        if (!families.Contains(s["族名"]))
        {
            Console.WriteLine($"No draw method serves the family {s["族名"]}.");
            return;
        }
        // The draw action writes into the static Drawing.Entities. The loop below reads it back in
        // ascending id order, since it is a SortedDictionary.
        draw(s, d, new List<ulong>());
        foreach (var e in Drawing.Entities)
        {
            Console.WriteLine($"{e.Key}: {e.Value.GetType().Name}");
            if (!(e.Value is Solid solid)) continue;
            foreach (var section in solid.Sections)
                Console.WriteLine("  section: " + string.Join(" ", section.Select(p => FormattableString.Invariant($"({p.X:0.###}, {p.Y:0.###}, {p.Z:0.###})"))));
            foreach (var x in solid.XData) Console.WriteLine($"  xdata {x.Key} = {x.Value}");
            Console.WriteLine($"  colour RGB {solid.Color.R}, {solid.Color.G}, {solid.Color.B}");
        }
    }
}
