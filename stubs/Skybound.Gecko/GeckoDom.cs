// Stand-in for the GeckoFX DOM types (GeckoDocument, GeckoNode, GeckoElement): thin wrappers over HtmlAgilityPack nodes.
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;

namespace Skybound.Gecko
{
    public class GeckoDocument
    {
        readonly HtmlDocument doc = new HtmlDocument();

        /// <summary>
        /// The DOM comes only from parsing the HTML source, and no script ever runs on it, unlike
        /// Gecko, where page scripts can change the DOM after loading.
        /// </summary>
        internal GeckoDocument(string html)
        {
            doc.LoadHtml(html);
        }

        public GeckoElement GetElementById(string id)
        {
            HtmlNode node = string.IsNullOrEmpty(id) ? null : doc.GetElementbyId(id);
            return node == null ? null : new GeckoElement(node);
        }

        public IEnumerable<GeckoElement> GetElementsByClassName(string name)
        {
            return GeckoElement.ByClassName(doc.DocumentNode, name);
        }
    }

    public class GeckoNode
    {
        internal readonly HtmlNode node;

        internal GeckoNode(HtmlNode node)
        {
            this.node = node;
        }

        internal static GeckoNode Wrap(HtmlNode node)
        {
            return node.NodeType == HtmlNodeType.Element ? new GeckoElement(node) : new GeckoNode(node);
        }

        public IEnumerable<GeckoNode> ChildNodes => node.ChildNodes.Select(Wrap);

        public GeckoElement Parent => node.ParentNode != null && node.ParentNode.NodeType == HtmlNodeType.Element ? new GeckoElement(node.ParentNode) : null;
    }

    public class GeckoElement : GeckoNode
    {
        internal GeckoElement(HtmlNode node) : base(node)
        {
        }

        public string TagName => node.Name.ToUpperInvariant();

        public string InnerHtml => node.InnerHtml;

        public string GetAttribute(string name)
        {
            string value = node.GetAttributeValue(name, (string)null);
            return value == null ? null : HtmlEntity.DeEntitize(value);
        }

        public IEnumerable<GeckoElement> GetElementsByClassName(string name)
        {
            return ByClassName(node, name);
        }

        // Descendant elements that have every class named in the space-separated list.
        internal static IEnumerable<GeckoElement> ByClassName(HtmlNode root, string name)
        {
            char[] ws = { ' ', '\t', '\r', '\n', '\f' };
            string[] wanted = (name ?? "").Split(ws, StringSplitOptions.RemoveEmptyEntries);
            return root.Descendants().Where(n => n.NodeType == HtmlNodeType.Element && wanted.Length > 0
                && wanted.All(c => n.GetAttributeValue("class", "").Split(ws, StringSplitOptions.RemoveEmptyEntries).Contains(c)))
                .Select(n => new GeckoElement(n)).ToList();
        }
    }
}
