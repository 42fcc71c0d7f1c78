/*
 * Seven NodeCategoryInfo subclasses each describe one node category by returning constant values:
 * a display name, the gray color, an image resource key and the Properties.Resources type that key
 * belongs to. None of them holds state, so every getter returns the same value on each call. Only
 * Name and ImageResource differ between the classes. The Name strings are the ones node attributes
 * refer to: the change-detection nodes in the Events file give Category "Events", which matches
 * Events_CategoriesInfo.Name here.
 */
using System;
using System.Drawing;
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Plugins
{
    public class Core_CategoriesInfo : NodeCategoryInfo
    {
        public override string Name
        {
            get { return "Core"; }
        }

        public override Color Color
        {
            get { return Color.Gray; }
        }

        public override string ImageResource
        {
            get { return "CategoryCore"; }
        }

        /// <summary>
        /// ImageResource and ReourceType work as a pair: the first is a resource key and the second
        /// is the generated resources class that key is read from.
        /// </summary>
        public override Type ReourceType
        {
            get { return typeof(Properties.Resources); }
        }
    }

    /// <summary>
    /// Events category; its Name is the Category value used by the NodeInfo attributes of the
    /// Change nodes.
    /// </summary>
    public class Events_CategoriesInfo : NodeCategoryInfo
    {
        public override string Name
        {
            get { return "Events"; }
        }

        public override Color Color
        {
            get { return Color.Gray; }
        }

        public override string ImageResource
        {
            get { return "CategoryEvents"; }
        }

        public override Type ReourceType
        {
            get { return typeof(Properties.Resources); }
        }
    }

    public class Operators_CategoriesInfo : NodeCategoryInfo
    {
        public override string Name
        {
            get { return "Operators"; }
        }

        public override Color Color
        {
            get { return Color.Gray; }
        }

        public override string ImageResource
        {
            get { return "CategoryOperators"; }
        }

        public override Type ReourceType
        {
            get { return typeof(Properties.Resources); }
        }
    }

    public class Utilities_CategoriesInfo : NodeCategoryInfo
    {
        public override string Name
        {
            get { return "Utilities"; }
        }

        public override Color Color
        {
            get { return Color.Gray; }
        }

        public override string ImageResource
        {
            get { return "CategoryUtilities"; }
        }

        public override Type ReourceType
        {
            get { return typeof(Properties.Resources); }
        }
    }

    public class Values_CategoriesInfo : NodeCategoryInfo
    {
        public override string Name
        {
            get { return "Values"; }
        }

        public override Color Color
        {
            get { return Color.Gray; }
        }

        public override string ImageResource
        {
            get { return "CategoryValues"; }
        }

        public override Type ReourceType
        {
            get { return typeof(Properties.Resources); }
        }
    }

    /// <summary>
    /// Name is "Values.Lists" with a dot, whereas ValuesStrings_CategoriesInfo below uses a space;
    /// both strings are returned exactly as written.
    /// </summary>
    public class ValuesList_CategoriesInfo : NodeCategoryInfo
    {
        public override string Name
        {
            get { return "Values.Lists"; }
        }

        public override Color Color
        {
            get { return Color.Gray; }
        }

        public override string ImageResource
        {
            get { return "CategoryValuesLists"; }
        }

        public override Type ReourceType
        {
            get { return typeof(Properties.Resources); }
        }
    }

    /// <summary>
    /// The image key is CategoryValuesStrings, without the space that appears in Name.
    /// </summary>
    public class ValuesStrings_CategoriesInfo : NodeCategoryInfo
    {
        public override string Name
        {
            get { return "Values Strings"; }
        }

        public override Color Color
        {
            get { return Color.Gray; }
        }

        public override string ImageResource
        {
            get { return "CategoryValuesStrings"; }
        }

        public override Type ReourceType
        {
            get { return typeof(Properties.Resources); }
        }
    }        
}
