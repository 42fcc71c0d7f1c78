/*
 * Declares the attributes that describe node classes and their properties: which properties are
 * serialized, which become pins and in which direction, and a node's display name, category,
 * description, icon and default size. NodeInfoIcon resolves an image from a resources type by
 * reflection, falling back to a built-in default. NodeCategoryInfo is a base whose virtual members
 * supply neutral defaults for categories.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;


namespace RENVOTEC.Crawler.API.Model
{
    /// <summary>
    /// Marker with no data; its presence on a property is the whole signal.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class NodeSerializeProperty : Attribute
    {
        public NodeSerializeProperty()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class NodePropertyPin : Attribute
    {
        internal bool isBang;
        internal NodePinDirection direction;

        /// <summary>
        /// Both arguments are optional, so a bare [NodePropertyPin] means direction Auto and no
        /// bang.
        /// </summary>
        public NodePropertyPin(NodePinDirection direction = NodePinDirection.Auto, bool bang = false)
        {
            this.direction = direction;
            this.isBang = bang;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class NodePropertyPins : Attribute
    {
        public NodePropertyPins()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class NodeInfo : Attribute
    {
        [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
        public class NodeInfoIcon : Attribute
        {
            internal Type resType;
            internal string resName;
            internal bool hasNodeImage;
            internal Image nodeImage;

            public NodeInfoIcon(Type resourcesType, string resourceName)
            {
                resType = resourcesType;
                resName = resourceName;
            }

            /// <summary>
            /// Looks up a public property named resName on resType and reads it with no instance; a
            /// Bitmap value becomes the image, and anything else, including a missing property,
            /// falls back to the DefaultNode resource. After Load, hasNodeImage is always true.
            /// </summary>
            internal void Load()
            {
                var prop = resType.GetProperty(resName);
                if (prop != null)
                {
                    object val = prop.GetValue(null);
                    if (val is Bitmap)
                    {
                        nodeImage = (Bitmap)val;
                        hasNodeImage = true;
                    }
                }
                if (!hasNodeImage)
                {
                    nodeImage = Properties.Resources.DefaultNode;
                    hasNodeImage = true;
                }
            }

            /// <summary>
            /// Example: resources type A.Res with name Icon gives A.Res.Icon.
            /// </summary>
            public string ImageName
            {
                get
                {
                    return resType.FullName + "." + resName;
                }
            }

            /// <summary>
            /// Null until Load has run.
            /// </summary>
            public Image Image
            {
                get
                {
                    return nodeImage;
                }
            }
        }

        internal string name = "";
        string category = "";
        string description = "";
        internal NodeInfoIcon icon = null;
        internal Type nodeType = null;
        /// <summary>
        /// 150 x 50 unless DefaultWidth or DefaultHeight override it.
        /// </summary>
        internal Size defaultSize = new Size(150, 50);
        internal bool lockSize = false;
        internal bool lockWidth = false;
        internal bool lockHeight = false;

        /// <summary>
        /// Name is positional; the lock and size settings are public properties, so attribute
        /// usages set them as named arguments.
        /// </summary>
        public NodeInfo(string Name, Type nodeType = null)
        {
            this.name = Name;
            Category = "";
            Description = "";
            this.nodeType = nodeType;
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public bool LockSize
        {
            get
            {
                return lockSize;
            }
            set
            {
                lockSize = value;
            }
        }

        public bool LockWidth
        {
            get
            {
                return lockWidth;
            }
            set
            {
                lockWidth = value;
            }
        }

        public bool LockHeight
        {
            get
            {
                return lockHeight;
            }
            set
            {
                lockHeight = value;
            }
        }

        public int DefaultWidth
        {
            get
            {
                return defaultSize.Width;
            }
            set
            {
                // defaultSize is a field, so setting Width changes the stored Size directly;
                // through a property this would change a copy.
                defaultSize.Width = value;
            }
        }

        public int DefaultHeight
        {
            get
            {
                return defaultSize.Height;
            }
            set
            {
                defaultSize.Height = value;
            }
        }

        public string Category
        {
            get => category;
            set => category = value;
        }
        public string Description
        {
            get => description;
            set => description = value;
        }

        /// <summary>
        /// Read-only here; icon is an internal field.
        /// </summary>
        public NodeInfoIcon Icon
        {
            get
            {
                return icon;
            }
        }

        public Type NodeType
        {
            get
            {
                return nodeType;
            }
        }
    }

    /// <summary>
    /// Base for category descriptions: each member returns a neutral default (empty text, gray, no
    /// resource type) until a subclass overrides it.
    /// </summary>
    public abstract class NodeCategoryInfo
    {
        public virtual string Name
        {
            get { return ""; }
        }
        public virtual string Path
        {
            get { return ""; }
        }
        public virtual Color Color
        {
            get { return Color.Gray; }
        }
        public virtual string Description
        {
            get { return ""; }
        }
        public virtual string ImageResource
        {
            get { return ""; }
        }
        public virtual Type ReourceType
        {
            get { return null; }
        }
    }
}
