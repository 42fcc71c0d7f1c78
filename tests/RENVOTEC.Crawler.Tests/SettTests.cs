/*
 * Checks the settings store. SaveObject writes the named properties of an object into a named set,
 * and LoadObject reads them back into another object. Save and Load move all sets through a file,
 * a StringWriter or a byte array. The second test covers single values per set, a general set for
 * two-argument calls, byte data, defaults for whatever is missing, and adding values to sets that
 * were loaded.
 */
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RENVOTEC.Crawler.API.Utils;
using Xunit;

namespace RENVOTEC.Crawler.Tests
{
    public class SettTests
    {
        /// <summary>
        /// One property per kind of value the store has to convert: point, size, enum, bool,
        /// string, int, long, float and color. T starts empty rather than null.
        /// </summary>
        public class Values
        {
            public Point P { get; set; }
            public Size S { get; set; }
            public FormWindowState W { get; set; }
            public bool B { get; set; }
            public string T { get; set; } = "";
            public int I { get; set; }
            public long L { get; set; }
            public float F { get; set; }
            public Color C { get; set; }
        }

        /// <summary>
        /// The names passed to SaveObject choose which properties are written; here every property
        /// of Values.
        /// </summary>
        static readonly string[] Names = { "P", "S", "W", "B", "T", "I", "L", "F", "C" };

        [Fact]
        public void SaveObjectAndLoadObjectRoundTripEveryHandledTypeThroughTheFile()
        {
            string file = App.Dir + "sett_test.xml";
            var sett = new Sett();
            // A first save under "obj" with other values, which the second save must fully
            // replace.
            sett.SaveObject(new Values { P = new Point(1, 2), S = new Size(3, 4), I = 9, T = "old" }, "obj", Names);
            // Values that are hard to convert: negative coordinates, text with a semicolon and
            // angle brackets, a long beyond int range (1L << 40 = 1099511627776), a float with no
            // exact binary form, and a color with alpha.
            var v = new Values
            {
                P = new Point(-5, 7), S = new Size(640, 480), W = FormWindowState.Maximized, B = true, T = "a;b <c>",
                I = -42, L = 1L << 40, F = 0.1f, C = Color.FromArgb(10, 20, 30, 40)
            };
            sett.SaveObject(v, "obj", Names); // replaces the set's earlier values
            sett.SaveObject(new Values { T = null }, "empty", Names);
            sett.Save(file);
            // Saving into a folder that does not exist must throw an IOException or a type derived
            // from it.
            Assert.ThrowsAny<IOException>(() => sett.Save(App.Dir + "no_folder" + Path.DirectorySeparatorChar + "sett_test.xml"));

            var read = new Sett();
            read.Load(file);
            var r = new Values();
            read.LoadObject(r, "obj");
            // Colors are compared through ToArgb, because Color equality also compares how the
            // color was made, not only its channels.
            Assert.Equal(new object[] { v.P, v.S, v.W, v.B, v.T, v.I, v.L, v.F, v.C.ToArgb() },
                new object[] { r.P, r.S, r.W, r.B, r.T, r.I, r.L, r.F, r.C.ToArgb() });
            // Misc's string conversion alone must round-trip the color, alpha included.
            Assert.Equal(v.C.ToArgb(), ((Color)Misc.GetObjectFromString(Misc.GetStringFromValue(v.C), typeof(Color), null)).ToArgb());
            var empty = new Values { T = "x" };
            read.LoadObject(empty, "empty"); // a null string was saved as empty
            Assert.Equal("", empty.T);

            // a set that is not there leaves the object as it is
            var untouched = new Values { I = 5 };
            read.LoadObject(untouched, "other");
            Assert.Equal(5, untouched.I);
            File.Delete(file);
        }

        [Fact]
        public void GetAndSetKeepValuesPerSetWithDefaultsAndSurviveSaveAndLoad()
        {
            var sett = new Sett();
            sett.SetSett("ProjectDesigner", "EditEnable", "False");
            // A set name with an apostrophe must survive the lookup and the save.
            sett.SetSett("O'Set", "EditEnable", "True");
            // Writing the same key in the same set again replaces the value, so "True" is read
            // back.
            sett.SetSett("ProjectDesigner", "EditEnable", "True"); // overwrites
            // The two-argument form writes into the set read back as "general".
            sett.SetSett("x", "general value");
            sett.SetSett("data", new byte[] { 1, 2, 3 });

            Assert.Equal("True", sett.GetSett("ProjectDesigner", "EditEnable", "d"));
            Assert.Equal("True", sett.GetSett("O'Set", "EditEnable", "d"));
            Assert.Equal("d", sett.GetSett("ProjectDesigner", "Missing", "d"));
            Assert.Equal("d", sett.GetSett("NoSet", "EditEnable", "d"));
            Assert.Equal("general value", sett.GetSett("general", "x", "d"));
            // A key missing from the general set gives the default.
            Assert.Equal("d", sett.GetSett("x2", "d"));
            Assert.Equal(new byte[] { 1, 2, 3 }, sett.GetSettData("data"));
            // Data missing from a set comes back as an empty array, not null.
            Assert.Empty(sett.GetSettData("ProjectDesigner", "Missing"));

            var sw = new StringWriter();
            // Save takes the writer by reference and writes every set into it.
            sett.Save(ref sw);
            var read = new Sett();
            // The written text is loaded again from its UTF-8 bytes, the byte-array form of Load.
            read.Load(Encoding.UTF8.GetBytes(sw.ToString()));
            // sets read back keep their values, and new sets and values can be added beside them
            read.SetSett("New", "v", "1");
            read.SetSett("ProjectDesigner", "EnablePropertyGrid", "False");
            Assert.Equal("True", read.GetSett("ProjectDesigner", "EditEnable", "d"));
            Assert.Equal("False", read.GetSett("ProjectDesigner", "EnablePropertyGrid", "d"));
            Assert.Equal("1", read.GetSett("New", "v", "d"));
            Assert.Equal("True", read.GetSett("O'Set", "EditEnable", "d"));
            // Byte data written before the save must read back unchanged after the load.
            Assert.Equal(new byte[] { 1, 2, 3 }, read.GetSettData("data"));
        }
    }
}
