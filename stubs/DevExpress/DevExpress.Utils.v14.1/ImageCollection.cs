// Stand-in for DevExpress.Utils.ImageCollection (DevExpress 14.1): a keyed list of images.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace DevExpress.Utils
{
    /// <summary>
    /// The serialized content of an ImageCollection. This stand-in ships no art: its resource string
    /// is the number of blank placeholder images the collection starts with.
    /// </summary>
    [TypeConverter(typeof(ImageCollectionStreamerConverter))]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(int count)
        {
            Count = count;
        }

        public int Count { get; }
    }

    public class ImageCollectionStreamerConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string s) return new ImageCollectionStreamer(int.Parse(s, CultureInfo.InvariantCulture));
            return base.ConvertFrom(context, culture, value);
        }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection()
        {
            Images = new Images(this);
        }

        public ImageCollection(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public Size ImageSize { get; set; } = new Size(16, 16);

        public Images Images { get; }

        public ImageCollectionStreamer ImageStream
        {
            get { return new ImageCollectionStreamer(Images.Count); }
            set
            {
                Images.Clear();
                if (value == null) return;
                for (int i = 0; i < value.Count; i++)
                    Images.Add(new Bitmap(ImageSize.Width, ImageSize.Height));
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class Images : IEnumerable<Image>
    {
        readonly ImageCollection owner;
        readonly List<Image> images = new List<Image>();
        readonly List<string> keys = new List<string>();

        internal Images(ImageCollection owner)
        {
            this.owner = owner;
        }

        public int Count { get { return images.Count; } }

        public Image this[int index]
        {
            get { return index >= 0 && index < images.Count ? images[index] : null; }
        }

        public Image this[string key]
        {
            get { int i = keys.IndexOf(key); return i < 0 ? null : images[i]; }
        }

        public int Add(Image image)
        {
            return Add(image, "");
        }

        public int Add(Image image, string key)
        {
            images.Add(image);
            keys.Add(key ?? "");
            return images.Count - 1;
        }

        public int IndexOf(Image image)
        {
            return image == null ? -1 : images.IndexOf(image);
        }

        public void SetKeyName(int index, string key)
        {
            keys[index] = key;
        }

        public void Clear()
        {
            images.Clear();
            keys.Clear();
        }

        public IEnumerator<Image> GetEnumerator() { return images.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
