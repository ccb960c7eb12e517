/*
 * Registers one drawing method under the family name SS_Y_NHL, which builds a lofted solid from
 * the same closed profile placed at three stations. DrawMethod returns that name with a lambda;
 * the lambda reads the family's B1, B2 and H from its configuration, and the angles and station
 * coordinates from d. It draws three polylines, turns each about Z, sets its normal and moves it
 * to its station. It then lofts them in station order, deletes the profiles, copies every input
 * entry onto the solid as xdata, and sets the solid's colour from s["color"].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Drawing;

using Mrx.Plugin;
using System.Web.UI.WebControls;
using static MainFormWithIterface.IDrawMethodExtension;

using MainFormWithIterface;
using static System.Math;
using Point = Mrx.Plugin.Point;
using Tools = Mrx.Plugin.Tools;

namespace DrawMethod_SS_Y_NHL
{
    /// <summary>
    /// Each call of the returned lambda produces exactly one solid; the three profiles it makes are
    /// deleted before it returns.
    /// </summary>
    public class DrawMethod_SS_Y_NHL : IDrawMethod
    {
        //存储绘图方法的类必须使用固定一样的名称和一样的参数(没有返回值)
        //绘图方法也可以创建多个实体
        public (string[], Action<Dictionary<string, string>,Dictionary<string,double>,List<ulong>>) DrawMethod()
        {
            // 使用元组来返回绘图方法所属的族名,以及该族的方法.
            return (new string[] { "SS_Y_NHL" },
                ((Dictionary<string,string> s, Dictionary<string, double> d, List<ulong> tempIds)=> //lambda中不能给参数指定默认值
                {
                    //按族名获取该族的配置参数
                    var configs = config(this,s["族名"]);
                    //将角度转换成弧度制
                    double θ = d["右偏角"]* PI/180;

                    //从配置文件获取前半节与后半节翼的长度
                    double B1 = configs.d["B1"];
                    // B1 and B2 are the inner and outer widths along the profile, both scaled by
                    // 1/Sin(θ): with B1=1, B2=2 and θ=90°, the outer edge sits at
                    // x=-(1+2+0.325)=-3.325, and at θ=30° it sits at -6.65. A 右偏角 of 0 or 180
                    // makes Sin(θ) zero, so every scaled x becomes infinite.
                    double B2 = configs.d["B2"];
                    // H is the z of the two top vertices; the vertex after them drops 0.2 below H.
                    double H = configs.d["H"];

                    //角度换弧度
                    double αn_0 = d["P_0"]* PI / 180; double Y0 = d["Y_0"]; double X0 = d["X_0"]; double Z0 = d["Z_0"]; double Heading0 = d["北偏角_0"];
                    double αn_1 = d["P_1"]* PI / 180; double Y1 = d["Y_1"]; double X1 = d["X_1"]; double Z1 = d["Z_1"]; double Heading1 = d["北偏角_1"];
                    double αn_2 = d["P_2"]* PI / 180; double Y2 = d["Y_2"]; double X2 = d["X_2"]; double Z2 = d["Z_2"]; double Heading2 = d["北偏角_2"];

                    // When X grows from station 0 to station 1, the slopes of the first two
                    // profiles change sign. A P_0 of 2° then tilts the outer bottom vertex to
                    // z=-0.1-3.325·tan 2°≈-0.216 instead of about +0.016.
                    if (X1 - X0 > 0)
                    {
                        αn_0 = -αn_0;
                        αn_1 = -αn_1;
                    }
                    // The third profile's slope sign depends only on the step from station 1 to
                    // station 2.
                    if (X2 - X1 > 0) { αn_2 = -αn_2; }

                    //定义机翼形状多段线的顶点
                    Point[] Pts_1 = new Point[]
                    {
                    new Point(0,0,-0.1),
                    new Point(-(B1+B2+0.2+0.125)/Sin(θ),0,-0.1+(B1+B2+0.2+0.125)/Sin(θ)*Tan(αn_0)),
                    new Point(-(B1+B2+0.2+0.125)/Sin(θ),0,-0.4+(B1+B2+0.2+0.125)/Sin(θ)*Tan(αn_0)),
                    new Point(-(B1+B2+0.2+0.125+0.1)/Sin(θ),0,-0.4),
                    new Point(-(B1+B2+0.2+0.125+0.1)/Sin(θ),0,-0.1),
                    new Point(-(B1+B2+0.2+0.125)/Sin(θ),0,0.3),
                    new Point(-(B1+0.2+0.125)/Sin(θ),0,H),
                    new Point(-(B1+0.125)/Sin(θ),0,H),
                    new Point(-(B1+0.125)/Sin(θ),0,H-0.2),
                    new Point(-0.125/Sin(θ),0,0.255),
                    new Point(0,0,0.075)
                    };
                    // Vertices lie in the local XZ plane (y=0) with the profile's start at the
                    // origin, so the later rotation and move act about that point.
                    Polyline PL_1 = new Polyline();
                    // Zipping with a fresh double array pairs each vertex with 0 as its second
                    // AddVertex argument.
                    foreach (var (p, b) in Pts_1.Zip(new double[Pts_1.Length], (p, b) => (p, b)))
                    {
                        PL_1.AddVertex(p, b);
                    }
                    PL_1.SetIsClosed(true);
                    // AddPline returns the id that the transform, move, loft and delete calls all
                    // address.
                    ulong pl1 = PL_1.AddPline();
                    // Turns the profile about Z by the station heading plus θ minus a quarter
                    // turn, so with θ=90° only the heading applies. The heading is added as given,
                    // while θ is in radians.
                    CCreateObject.ObjectTransform_Z(pl1, Heading0 + θ - PI / 2);
                    PL_1.SetNormal(new Point(X1 - X0, Y1 - Y0, Z1 - Z0));
                    // Moving from the origin to the station point places the profile's start
                    // vertex on that station.
                    CCreateObject.ObjectMove(pl1, new Point(0, 0, 0), new Point(X0, Y0, Z0));

                    //定义机翼形状多段线的顶点
                    Point[] Pts_2 = new Point[]
                    {
                    new Point(0,0,-0.1),
                    new Point(-(B1+B2+0.2+0.125)/Sin(θ),0,-0.1+(B1+B2+0.2+0.125)/Sin(θ)*Tan(αn_1)),
                    new Point(-(B1+B2+0.2+0.125)/Sin(θ),0,-0.4+(B1+B2+0.2+0.125)/Sin(θ)*Tan(αn_1)),
                    new Point(-(B1+B2+0.2+0.125+0.1)/Sin(θ),0,-0.4),
                    new Point(-(B1+B2+0.2+0.125+0.1)/Sin(θ),0,-0.1),
                    new Point(-(B1+B2+0.2+0.125)/Sin(θ),0,0.3),
                    new Point(-(B1+0.2+0.125)/Sin(θ),0,H),
                    new Point(-(B1+0.125)/Sin(θ),0,H),
                    new Point(-(B1+0.125)/Sin(θ),0,H-0.2),
                    new Point(-0.125/Sin(θ),0,0.255),
                    new Point(0,0,0.075)
                    };
                    Polyline PL_2 = new Polyline();
                    foreach (var (p, b) in Pts_2.Zip(new double[Pts_2.Length], (p, b) => (p, b)))
                    {
                        PL_2.AddVertex(p, b);
                    }
                    PL_2.SetIsClosed(true);
                    ulong pl2 = PL_2.AddPline();
                    CCreateObject.ObjectTransform_Z(pl2, Heading1 + θ - PI / 2);
                    // Uses the station 1 to station 2 direction, the same vector the third profile
                    // receives.
                    PL_2.SetNormal(new Point(X2 - X1, Y2 - Y1, Z2 - Z1));
                    CCreateObject.ObjectMove(pl2, new Point(0, 0, 0), new Point(X1, Y1, Z1));

                    //定义机翼形状多段线的顶点
                    Point[] Pts_3 = new Point[]
                    {
                    new Point(0,0,-0.1),
                    new Point(-(B1+B2+0.2+0.125)/Sin(θ),0,-0.1+(B1+B2+0.2+0.125)/Sin(θ)*Tan(αn_2)),
                    new Point(-(B1+B2+0.2+0.125)/Sin(θ),0,-0.4+(B1+B2+0.2+0.125)/Sin(θ)*Tan(αn_2)),
                    new Point(-(B1+B2+0.2+0.125+0.1)/Sin(θ),0,-0.4),
                    new Point(-(B1+B2+0.2+0.125+0.1)/Sin(θ),0,-0.1),
                    new Point(-(B1+B2+0.2+0.125)/Sin(θ),0,0.3),
                    new Point(-(B1+0.2+0.125)/Sin(θ),0,H),
                    new Point(-(B1+0.125)/Sin(θ),0,H),
                    new Point(-(B1+0.125)/Sin(θ),0,H-0.2),
                    new Point(-0.125/Sin(θ),0,0.255),
                    new Point(0,0,0.075)
                    };
                    Polyline PL_3 = new Polyline();
                    foreach (var (p, b) in Pts_3.Zip(new double[Pts_3.Length], (p, b) => (p, b)))
                    {
                        PL_3.AddVertex(p, b);
                    }
                    PL_3.SetIsClosed(true);
                    ulong pl3 = PL_3.AddPline();
                    CCreateObject.ObjectTransform_Z(pl3, Heading2 + θ - PI / 2);
                    // Takes the station 1 to station 2 direction, since no station follows the
                    // third one.
                    PL_3.SetNormal(new Point(X2 - X1, Y2 - Y1, Z2 - Z1));
                    CCreateObject.ObjectMove(pl3, new Point(0, 0, 0), new Point(X2, Y2, Z2));

                    //loft
                    ulong[] plos = new ulong[] { pl1, pl2, pl3 };
                    // The loft takes the first array element by ref plus a count, so pl1, pl2 and
                    // pl3 must stay contiguous and in station order.
                    ulong id = CCreateObject.LoftSolid(ref plos[0], plos.Length);

                    //删除所有轮廓
                    foreach (var i in plos)
                    {
                        // Deletion comes after the loft, which needs all three profiles as input.
                        CCreateObject.ObjectDelete(i);
                    }

                    //添加xData
                    foreach (var i in s)
                    {
                        // Every string entry is stored, including 族名 and color.
                        Tools.AddXData(id, i.Key, i.Value);
                    }
                    foreach (var i in d)
                    {
                        // Doubles are stored with ToString, so their text follows the current
                        // culture's number format.
                        Tools.AddXData(id, i.Key, i.Value.ToString());
                    }

                    //将文字颜色转换为Color
                    Color color = (Color)new WebColorConverter().ConvertFromString(s["color"]);
                    // WebColorConverter accepts HTML colour names or #RRGGBB text; only the red,
                    // green and blue bytes are passed on, so any alpha is dropped.
                    Tools.SetObjectColor(id, color.R, color.G, color.B);
                }));
        }
    }
}
