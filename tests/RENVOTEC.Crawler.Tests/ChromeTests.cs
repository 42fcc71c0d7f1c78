/*
 * Tests the browser nodes on a Canvas against local HTML files. A browser node loads a file URL,
 * and selector nodes find elements by id and by class name. Element, child, attribute and script
 * nodes then read whatever their wires bring them. The single test places and wires every node,
 * then checks each node's values, including the empty results when a selector finds nothing.
 * Loading a second file through the same browser node shows that every wired node reads the new
 * page and that the script node runs its current code again. The temporary files are deleted in a
 * finally block.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using RENVOTEC.Crawler.API.Model;
using Xunit;

namespace RENVOTEC.Crawler.Tests
{
    public class ChromeTests
    {
        /// <summary>
        /// Prefix of the node type names given to Canvas.Place; each Place call appends a class
        /// name to it.
        /// </summary>
        const string Chrome = "Net.Chrome.";
        /// <summary>
        /// One div holds three elements of class item: two p elements, of which only the first has
        /// a title, and a span whose classes are item and other.
        /// </summary>
        const string Page = "<html><head><title>t</title></head><body><div id=\"main\" class=\"box\"><p class=\"item\" title=\"first\">One</p>"
            + "<p class=\"item\">Two <b>2</b></p><span class=\"item other\">Three</span></div></body></html>";

        /// <summary>
        /// Reads a non-public instance field by reflection; GetField returns null for an unknown
        /// name, so the GetValue call then throws a NullReferenceException.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void ChromeNodesReadThePageTheChromeLoaded()
        {
            // Both names are fixed paths in the temp folder; the second file is written only after
            // the checks on the first page.
            string file = Path.Combine(Path.GetTempPath(), "renvotec_chrome_test.html"), second = Path.Combine(Path.GetTempPath(), "renvotec_chrome_test2.html");
            File.WriteAllText(file, Page);
            try
            {
                using (var c = new Canvas())
                {
                    // Only the browser node gets an explicit size, 700 by 700; the other Place
                    // calls pass no size.
                    Node chrome = c.Place(Chrome + "ChromeNode", 700, 700), byId = c.Place(Chrome + "ChromeElementSelectorNode");
                    Node element = c.Place(Chrome + "ChromeElement"), children = c.Place(Chrome + "ChromeElementGetChildrenNode");
                    Node byClass = c.Place(Chrome + "ChromeElementSelectorNode"), get = c.Place("Values.Lists.GetElementNode");
                    Node attribute = c.Place(Chrome + "ChromeElementGetAttribute"), js = c.Place(Chrome + "ChromeJavascriptNode");

                    // The assertion that follows expects the page to be loaded as soon as Set
                    // returns.
                    Canvas.Set(chrome, "URL", new Uri(file).AbsoluteUri);
                    Assert.True((bool)Canvas.Get(chrome, "DocumentLoaded"));
                    // byId keeps its default SelectionMode, and the test relies on that mode to
                    // find the element whose id is main.
                    Canvas.Set(byId, "Value", "main");
                    Canvas.Set(byClass, "SelectionMode", "ByClassName");
                    Canvas.Set(byClass, "Value", "item");
                    Canvas.Set(attribute, "AttributeName", "title");
                    // Each Wire result is asserted, so a pin that fails to connect stops the test
                    // here instead of at a later value check.
                    Assert.True(c.Wire(chrome, "Chrome", byId, "Chrome"));
                    Assert.True(c.Wire(byId, "FirstElement", element, "Element"));
                    Assert.True(c.Wire(byId, "FirstElement", children, "Element"));
                    Assert.True(c.Wire(chrome, "Chrome", byClass, "Chrome"));
                    // Before Index is set, the getter yields the first item, which is why the
                    // attribute reads the title first.
                    Assert.True(c.Wire(byClass, "Elements", get, "List"));
                    Assert.True(c.Wire(get, "Element", attribute, "Element")); // the list made Element a GeckoNode pin

                    // Tag names come back in upper case, as the DOM reports them.
                    Assert.Equal("DIV", Canvas.Get(element, "TagName"));
                    string inner = "<p class=\"item\" title=\"first\">One</p><p class=\"item\">Two <b>2</b></p><span class=\"item other\">Three</span>";
                    Assert.Equal(inner, Canvas.Get(element, "InnerHtml"));
                    Assert.Equal("<div id=\"main\" class=\"box\">" + inner + "</div>", Canvas.Get(element, "OutterHtml")); // the parent's inner HTML
                    // ChildNodes lists direct children only, so the b inside the second p is not
                    // included and the tags are P, P, SPAN; the child objects are read by
                    // reflection because their type is not named here.
                    var kids = ((IList)Canvas.Get(children, "ChildNodes")).Cast<object>().ToList();
                    Assert.Equal(new[] { "P", "P", "SPAN" }, kids.Select(k => k.GetType().GetProperty("TagName").GetValue(k)));
                    object first = Canvas.Get(children, "FirstElement");
                    Assert.Equal("One", first.GetType().GetProperty("InnerHtml").GetValue(first));

                    // All three elements match, including the span whose class list also contains
                    // other.
                    Assert.Equal(3, ((IList)Canvas.Get(byClass, "Elements")).Count);
                    Assert.Equal("first", Canvas.Get(attribute, "Value"));
                    // Index 1 selects the second p; the attribute node reads through the wire
                    // chain again with no further call.
                    Canvas.Set(get, "Index", 1);
                    Assert.Null(Canvas.Get(attribute, "Value")); // the second item has no title
                    // A class value containing a space matches only elements that carry both
                    // classes, so only the span remains.
                    Canvas.Set(byClass, "Value", "item other");
                    Assert.Single((IList)Canvas.Get(byClass, "Elements"));

                    // An id with no match makes FirstElement null, and the element and children
                    // nodes downstream fall back to an empty tag name and an empty list without
                    // failing.
                    Canvas.Set(byId, "Value", "nothing");
                    Assert.Null(Canvas.Get(byId, "FirstElement"));
                    Assert.Equal("", Canvas.Get(element, "TagName"));
                    Assert.Empty((IList)Canvas.Get(children, "ChildNodes"));

                    // The code is set before the wiring, so the Execute wire runs this text.
                    Canvas.Set(js, "Code", "document.title = 'x';");
                    Assert.True(c.Wire(chrome, "Chrome", js, "Chrome"));
                    Assert.True(c.Wire(chrome, "DocumentLoaded", js, "Execute")); // runs the code now: the page is loaded
                    // Reaches the browser behind the Chrome output through its private webBrowser
                    // field, then its window's script object, whose LastCode holds the last code
                    // that ran.
                    object browser = Field(Canvas.Get(chrome, "Chrome"), "webBrowser");
                    object window = browser.GetType().GetProperty("Window").GetValue(browser);
                    object script = window.GetType().GetMethod("CreateScriptObject").Invoke(window, null); // the page's script object
                    Assert.Equal("document.title = 'x';", script.GetType().GetProperty("LastCode").GetValue(script));

                    // The second page has a ul with the id nothing, so byId, still set to nothing,
                    // now finds it; its li carries both classes and the title second.
                    File.WriteAllText(second, "<html><body><ul id=\"nothing\"><li class=\"item other\" title=\"second\">A</li></ul></body></html>");
                    // Index goes back to 0 because the class selector, still set to item other,
                    // matches a single li on the new page.
                    Canvas.Set(get, "Index", 0);
                    Canvas.Set(js, "Code", "document.title = 'y';");
                    Canvas.Set(chrome, "URL", new Uri(second).AbsoluteUri); // the wired nodes read the second page
                    Assert.Equal("UL", Canvas.Get(element, "TagName"));
                    Assert.Equal("second", Canvas.Get(attribute, "Value"));
                    // The reload made the script node run again, with the code that was set before
                    // the URL changed.
                    Assert.Equal("document.title = 'y';", script.GetType().GetProperty("LastCode").GetValue(script));

                    Node set = c.Place("Values.Lists.SetElementNode");
                    Assert.True(c.Wire(byClass, "Elements", set, "List"));
                    Assert.True(c.Wire(byId, "FirstElement", set, "Item")); // an element into a list of nodes
                    // The List wire must stay connected after the Item wire is added; List then
                    // reads back two entries, while the class selector matched only one element.
                    Assert.True(set.inPropConns.ContainsKey("List"));
                    Assert.Equal(2, ((IList)Canvas.Get(set, "List")).Count);
                }
            }
            finally
            {
                // File.Delete does not throw for a missing file, so the cleanup still works if the
                // test fails before the second file is written.
                File.Delete(file);
                File.Delete(second);
            }
        }
    }
}
