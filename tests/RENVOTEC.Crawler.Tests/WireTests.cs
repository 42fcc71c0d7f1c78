/*
 * Checks how wires between node pins pass values and which wires the canvas accepts or drops. Each
 * test opens the form, places nodes by type name at canvas points, sets pin values, wires pins,
 * then reads back pins and the program's connection table.
 */
using System.Linq;
using RENVOTEC.Crawler.API.Model;
using Xunit;

namespace RENVOTEC.Crawler.Tests
{
    public class WireTests
    {
        [Fact]
        public void WireCarriesTheValueAtOnceAndOnEachChangeUntilUnwired()
        {
            // Close runs in finally so the form goes away even when an assertion fails.
            var form = Ui.Open(out var pd);
            try
            {
                Node s = Ui.Place(pd, "AsString", 100, 80), r = Ui.Place(pd, "SplitReplace", 100, 250);
                Canvas.Set(r, "Search", "e");
                Canvas.Set(r, "Replace", "3");
                Canvas.Set(s, "Value", "tree");
                // Wiring pushes the current value at once: Source reads "tree" with no new Set,
                // and Result is "tree" with each "e" made "3".
                Ui.Wire(s, "ValueString", r, "Source");
                Assert.Equal("tree", Canvas.Get(r, "Source"));
                Assert.Equal("tr33", Canvas.Get(r, "Result"));
                // The integer 42 reaches Source as the string "42".
                Canvas.Set(s, "Value", 42);
                Assert.Equal("42", Canvas.Get(r, "Source"));
                Canvas.Set(s, "Value", "green");
                Assert.Equal("gr33n", Canvas.Get(r, "Result"));

                // output: false picks the wire by its input end.
                Ui.Unwire(r, "Source", output: false);
                Assert.Empty(pd.program.connections);
                Canvas.Set(s, "Value", "leaf");
                // Source keeps the last value it was given before the wire was removed.
                Assert.Equal("green", Canvas.Get(r, "Source"));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void WiresJoinOnlyMatchingPinsOfTwoNodesAndAnInputTakesOneWire()
        {
            var form = Ui.Open(out var pd);
            try
            {
                Node a = Ui.Place(pd, "AsString", 100, 80), b = Ui.Place(pd, "AsString", 300, 80),
                    r = Ui.Place(pd, "SplitReplace", 200, 250), ch = Ui.Place(pd, "Change (Integer)", 450, 250);
                Canvas.Set(r, "Search", "e");
                Ui.Wire(r, "Result", ch, "Value"); // String to Int32
                Ui.Wire(a, "ValueString", a, "Value"); // onto its own node
                Assert.Empty(pd.program.connections);

                Ui.Wire(a, "ValueString", r, "Source");
                Ui.Wire(b, "ValueString", r, "Source"); // takes the place of a's wire
                var wire = (NodeConnectionProperty)pd.program.connections.Values.Single();
                Assert.Same(b, wire.source);
                // a keeps a ValueString entry, now holding no wires.
                Assert.Empty(a.outPropConns["ValueString"]);
                Canvas.Set(a, "Value", "x");
                Canvas.Set(b, "Value", "y");
                Assert.Equal("y", Canvas.Get(r, "Source"));

                // b's pin now feeds two inputs, and a gets "y" at once.
                Ui.Wire(b, "ValueString", a, "Value");
                Assert.Equal("y", Canvas.Get(a, "ValueString"));
                Ui.Unwire(b, "ValueString", output: true); // drops every wire that leaves the pin
                Assert.Empty(pd.program.connections);
                Assert.Empty(a.inPropConns);
                Assert.Empty(r.inPropConns);
            }
            finally { Ui.Close(form); }
        }
    }
}
