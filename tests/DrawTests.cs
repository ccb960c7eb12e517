/*
 * Runs the plug-in's draw action against the shared in-memory Drawing and checks the lofted solid
 * it leaves. Stations builds three stations. Draw calls the plug-in and returns its one new
 * entity. One test compares profile points with the family's .ini settings, read through config.
 * The other compares pitch direction when X rises against when it falls.
 */
using System.Collections.Generic;
using System.Linq;
using Mrx.Plugin;
using Xunit;
using static System.Math;
using static MainFormWithIterface.IDrawMethodExtension;

public class DrawTests
{
    static readonly DrawMethod_SS_Y_NHL.DrawMethod_SS_Y_NHL plugin = new DrawMethod_SS_Y_NHL.DrawMethod_SS_Y_NHL();
    static readonly Dictionary<string, string> s = new Dictionary<string, string> { ["族名"] = "SS_Y_NHL", ["color"] = "SteelBlue" };

    // Stations 10 apart along Y, with X stepping by dx, pitched 3°; with 右偏角 90° and 北偏角 π/2 each profile is turned by π/2.
    static Dictionary<string, double> Stations(double dx)
    {
        var d = new Dictionary<string, double> { ["右偏角"] = 90 };
        for (int i = 0; i < 3; i++)
        {
            // With dx = -1, station 2 is at (-2, 20, 1).
            d["P_" + i] = 3; d["X_" + i] = i * dx; d["Y_" + i] = 10 * i; d["Z_" + i] = 0.5 * i; d["北偏角_" + i] = PI / 2;
        }
        return d;
    }

    static Solid Draw(Dictionary<string, double> d)
    {
        var (families, draw) = plugin.DrawMethod();
        Assert.Contains(s["族名"], families);
        // Drawing is static and keeps entities from earlier draws, so the count is checked
        // relative to this.
        int before = Drawing.Entities.Count;
        draw(s, d, new List<ulong>());
        // The profiles must be gone afterwards, leaving only the solid.
        Assert.Equal(before + 1, Drawing.Entities.Count);
        // Ids only increase, so the newest entity is last.
        return (Solid)Drawing.Entities.Values.Last();
    }

    static void AssertPoint(double x, double y, double z, Point p)
    {
        Assert.Equal(x, p.X, 9); Assert.Equal(y, p.Y, 9); Assert.Equal(z, p.Z, 9);
    }

    [Fact]
    public void DrawsOneLoftedSolidWithItsDataAndColour()
    {
        var d = Stations(-1);
        var solid = Draw(d);
        var c = config(plugin, "SS_Y_NHL").d;

        Assert.Equal(3, solid.Sections.Count);
        // Each section's first vertex sits at its station, 0.1 below Z.
        for (int i = 0; i < 3; i++) AssertPoint(d["X_" + i], d["Y_" + i], d["Z_" + i] - 0.1, solid.Sections[i][0]);
        double L = c["B1"] + c["B2"] + 0.325;
        // Profile 0's second vertex lies L back along -Y and rises by L·tan 3°.
        AssertPoint(0, -L, -0.1 + L * Tan(3 * PI / 180), solid.Sections[0][1]);
        AssertPoint(0, -(c["B1"] + 0.325), c["H"], solid.Sections[0][6]);
        // The comparison is sequence-wise, so XData must list s then d in insertion order, with
        // numbers in default ToString form.
        Assert.Equal(s.Concat(d.Select(x => new KeyValuePair<string, string>(x.Key, x.Value.ToString()))), solid.XData);
        // SteelBlue is RGB 70, 130, 180.
        Assert.Equal((70, 130, 180), solid.Color);
    }

    [Fact]
    public void XRisingFromStation0To1FlipsThePitchOfTheFirstTwoProfiles()
    {
        var rising = Draw(Stations(1));
        var falling = Draw(Stations(-1));
        for (int i = 0; i < 2; i++)
        {
            // With X rising, the second vertex lies below the first.
            Assert.True(rising.Sections[i][1].Z < rising.Sections[i][0].Z);
            Assert.True(falling.Sections[i][1].Z > falling.Sections[i][0].Z);
        }
    }
}
