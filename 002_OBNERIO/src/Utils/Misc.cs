using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using System.IO;
using System.Xml;
using RENVOTEC.Crawler.API.Data;

// ReSharper disable once CheckNamespace
namespace RENVOTEC.Crawler.API.Utils
{
  public sealed class Misc
  {
    /// <summary>
    /// Returns the static type argument, not the runtime element type. An empty sequence still
    /// gives T, and a List&lt;object&gt; holding strings gives object.
    /// </summary>
    public static Type GetEnumeratedType<T>(IEnumerable<T> e)
    {
      return typeof(T);
    }
    public static Type GetListType<T>(List<T> e)
    {
      return typeof(T);
    }
    public static Type[] GetNamespaceTypes(string nsFullName)
    {
      // Only types of the assembly that contains Misc are searched. The match is exact, so types
      // in child namespaces are excluded.
      var allTypes = Assembly.GetExecutingAssembly().GetTypes();
      var types = new List<Type>();
      foreach (var t in allTypes)
        if (t.Namespace == nsFullName)
          types.Add(t);
      return types.ToArray();
    }
    public static XmlDocument XmlDocumentFromXmlString(string xml)
    {
      var doc = new XmlDocument();
      // Malformed text throws XmlException, and a null string throws before parsing starts.
      using (var strReader = new StringReader(xml))
      {
        using (var reader = XmlReader.Create(strReader, new XmlReaderSettings()))
        {
          doc.Load(reader);
        }
      }
      return doc;
    }
    public static string XmlDocumentToString(XmlDocument xDoc)
    {
      var sb = new StringBuilder();
      using (var stringWriter = new StringWriter(sb))
      using (var xmlTextWriter = XmlWriter.Create(stringWriter, new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = true }))
      {
        // The writers are disposed before sb is read, which flushes the last buffered output.
        xDoc.WriteTo(xmlTextWriter);
      }
      return sb.ToString();
    }
    //Color
    public static Color InterpolateColor(float pos, Color c1, Color c2)
    {
      // Alpha is interpolated like the colour channels.
      return Color.FromArgb(InterpolateValue(pos, c1.A, c2.A), InterpolateValue(pos, c1.R, c2.R),
        InterpolateValue(pos, c1.G, c2.G), InterpolateValue(pos, c1.B, c2.B));
    }
    //Colors
    public static int InterpolateValue(float pos, int from, int to)
    {
      // pos is clamped, so values outside 0..1 give the end values. The cast truncates toward
      // zero: 0 to 255 at 0.5 gives 127, while 255 to 0 at 0.5 gives 255 - 127 = 128.
      pos = LimitValue(pos, 0, 1);
      return from + (int)((to - from) * pos);
    }
    //IList
    public static IList CreateList(Type myType)
    {
      // IList.Add on the result throws ArgumentException for items that are not of myType.
      Type genericListType = typeof(List<>).MakeGenericType(myType);
      return (IList)Activator.CreateInstance(genericListType);
    }
    //Geom
    public static PointF BezierPoint(float t, Point p0, Point p1, Point p2, Point p3)
    {
      // Cubic Bezier in polynomial form. t=0 gives p0, t=1 gives p3, and t=0.5 gives (p0 + 3p1 +
      // 3p2 + p3) / 8. t is not clamped.
      float cx = 3 * (p1.X - p0.X);
      float cy = 3 * (p1.Y - p0.Y);

      float bx = 3 * (p2.X - p1.X) - cx;
      float by = 3 * (p2.Y - p1.Y) - cy;

      float ax = p3.X - p0.X - cx - bx;
      float ay = p3.Y - p0.Y - cy - by;

      float tCubed = t * t * t;
      float tSquared = t * t;

      float xval = ax * tCubed + bx * tSquared + cx * t + p0.X;
      float yval = ay * tCubed + by * tSquared + cy * t + p0.Y;

      return new PointF(xval, yval);
    }
    //Data
    public static int LargetValue(int val1, int val2)
    {
      return val1 > val2 ? val1 : val2;
    }
    //XmlNode
    public static string GetChildElementXml(XmlNode parentNode, string elementName)
    {
      return GetChildElementXml(parentNode, elementName, "");
    }
    public static string GetChildElementXml(XmlNode parentNode, string elementName, string defaultValue)
    {
      // The indexer returns the first child element with that name, or null if there is none.
      // InnerXml keeps any child markup.
      var xEl = parentNode[elementName];
      return xEl != null ? xEl.InnerXml : defaultValue;
    }
    //XmlElement
    public static XmlElement CreateAppendXmlElement(XmlNode parentNode, string elementName, string elementXml = "")
    {
      // OwnerDocument is null when parentNode is the XmlDocument itself, so parentNode must be a
      // node inside a document. A null elementXml throws at Length.
      var element = parentNode.OwnerDocument.CreateElement(elementName);
      if (elementXml.Length > 0)
        element.InnerXml = elementXml;
      parentNode.AppendChild(element);
      return element;
    }
    //Values
    public static float LimitValue(float val, float min, float max)
    {
      // min is tested first. If min > max, values below min give min and all others give max.
      if (val < min) return min;
      if (val > max) return max;
      return val;
    }
    public static int LimitValue(int val, int min, int max)
    {
      if (val < min) return min;
      if (val > max) return max;
      return val;
    }
    public static string GetStringFromValue(object val)
    {
      // The switch keys on the short type name only. A null val throws here. Point and Size become
      // "X;Y", which GetObjectFromString splits back. Color becomes its signed ARGB int, so opaque
      // red gives -65536.
      var vType = val.GetType();
      string result;
      switch (vType.Name)
      {
        case "Point":
          var point = (Point)val;
          result = point.X + ";" + point.Y;
          break;
        case "Size":
          var size = (Size)val;
          result = size.Width + ";" + size.Height;
          break;
        case "Color":
          result = ((Color)val).ToArgb().ToString();
          break;
        default:
          result = val.ToString();
          break;
      }

      return result;
    }
    public static object GetObjectFromData(byte[] valData, Type vType, object initObj)
    {
      // Only Single is read from bytes. Every other type returns null, and the message is logged
      // only in debug builds.
      switch (vType.Name)
      {
        case "Single":
          return Conv.SingleFromData(valData);
      }

      Debug.WriteLine("Error creating type from data: " + vType.Name);
      return null;
    }
    public static object GetObjectFromString(string val, Type vType, object initObj)
    {
      string[] splitVal;
      // Each case is the inverse of GetStringFromValue or ToString. A value without ';' throws on
      // the missing second part. Enum.Parse is case-sensitive and throws on unknown names. Type
      // names not listed return null, which callers treat as no value.
      switch (vType.Name)
      {
        case "Point":
          splitVal = val.Split(';');
          return new Point(Convert.ToInt32(splitVal[0]), Convert.ToInt32(splitVal[1]));
        case "Size":
          splitVal = val.Split(';');
          return new Size(Convert.ToInt32(splitVal[0]), Convert.ToInt32(splitVal[1]));
        case "FormWindowState":
          return Enum.Parse(vType, val);
        case "Boolean":
          // Only exactly "True", as bool.ToString writes it, gives true. "true" gives false.
          return (val == "True");
        case "String":
          return val;
        case "Int32":
          return Convert.ToInt32(val);
        case "Int64":
          return Convert.ToInt64(val);
        case "Color":
          return Color.FromArgb(Convert.ToInt32(val));
      }

      return null;
    }
  }

  public sealed class Null
  {
        public static string XmlAttributeValueFromDBNull(XmlAttribute xAttr)
        {
            if (xAttr == null)
            {
                return "";
            }
            return xAttr.Value;
        }

        public static object NullDBNull(object val)
        {
            // Only null is mapped, and DBNull passes through unchanged.
            if (val == null) {
                return DBNull.Value;
            }

            return val;
        }

        /// <summary>
        /// Returns DateTime object. If <paramref name="val" /> is DBNull the current date and time is returned. 
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static DateTime NullDateTime(object val)
        {
            // DateTime.Now is local time, taken at each call.
            return NullDateTime(val, DateTime.Now);
        }

        /// <summary>
        /// Returns DateTime object. If <paramref name="val" /> is DBNull the <paramref name="def" /> value is returned.
        /// </summary>
        public static DateTime NullDateTime(object val, DateTime def)
        {
            if (IsDBNull(val))
            {
                return def;
            }
            if ((val is DateTime))
            {
                return (DateTime)val;
            }
            // Strings are parsed with the current culture. Only the three listed exception types
            // fall back to def, and any other exception propagates.
            try
            {
                return Convert.ToDateTime(val);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is InvalidCastException)
            {
                return def;
            }
        }
  
        /// <summary>
        /// Returns bool value from <paramref name="el"/> element text. If <paramref name="el"/> is null, returns null.
        /// </summary>
        /// <param name="el"></param>
        /// <returns></returns>
        public static bool? NullBoolFromXmlElement(XmlElement el)
        {
            if (el != null)
            {
                bool val;
                // TryParse ignores case and surrounding white space. "1" or "yes" give null, the
                // same as a missing element.
                if (bool.TryParse(el.InnerText, out val))
                {
                    return val;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns string value from <paramref name="el"/> element text. If string is empty or null, null is returned.
        /// </summary>
        /// <param name="el"></param>
        /// <returns></returns>
        public static string NullStringFromXmlElement(XmlElement el)        
        {
            if (el == null) { return null; }
            string str = Null.StringFromNullXmlElement(el);
            // Whitespace-only text is not treated as empty and is returned as is.
            if (str.Length > 0)
            {
                return str;
            }
            return null;
        }

        /// <summary>
        /// Returns double value from <paramref name="el"/> element text. If <paramref name="el"/> is null, returns null.
        /// </summary>
        /// <param name="el"></param>
        /// <returns></returns>
        public static double? NullDoubleFromXmlElement(XmlElement el)  
        {
            if (el == null)
            {
                return null;
            }
            string str = Null.StringFromNullXmlElement(el);
            // Both '.' and ',' are rewritten to the current decimal separator, so "1.5" and "1,5"
            // both parse. Text with group and decimal marks, like "1,234.5", gets two separators
            // and yields null.
            if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
            {
                str = str.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
            else
            {
                str = str.Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
            if (str.Length == 0) {
                return null;
            } 
            double val = 0;
            if (double.TryParse(str, NumberStyles.Float, CultureInfo.CurrentCulture, out val))
            {
                return val;
            }
            return null;
        }

        /// <summary>
        /// Returns int value from <paramref name="el"/> element text. If <paramref name="el"/> is null, returns null.
        /// </summary>
        /// <param name="el"></param>
        /// <returns></returns>
        public static int? NullIntFromXmlElement(XmlElement el)  
        {
            if (el == null)
            {
                return null;
            }
            string str = Null.StringFromNullXmlElement(el);
            if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
            {
                str = str.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
            else
            {
                str = str.Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
            if (str.Length == 0)
            {
                return null;
            } 
            double val = 0;
            // This parses el.InnerText, not str, so the rewrite above only affects the empty
            // check. Integer style yields null for "1.5". A whole number beyond int range throws
            // OverflowException in Convert.ToInt32.
            if (double.TryParse(el.InnerText, NumberStyles.Integer, CultureInfo.CurrentCulture, out val))
            {
                return Convert.ToInt32(val);
            }
            return null;
        }

        /// <summary>
        /// Returns int value from <paramref name="el"/> element text. If <paramref name="el"/> is null, returns zero.
        /// </summary>
        /// <param name="el"></param>
        /// <returns></returns>
        public static int IntFromNullXmlElement(XmlElement el)                
        {
            // A null el gives "" here and returns 0 below before el.InnerText is touched, so the
            // empty check must stay before the parse.
            string str = Null.StringFromNullXmlElement(el);
            if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
            {
                str = str.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
            else
            {
                str = str.Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
            if (str.Length == 0)
            {
                return 0;
            }
            double val = 0;
            // Same parsing as NullIntFromXmlElement, but failure returns 0 instead of null.
            if (double.TryParse(el.InnerText, NumberStyles.Integer, CultureInfo.CurrentCulture, out val))
            {
                return Convert.ToInt32(val);
            }
            return 0;
        }

        /// <summary>
        /// Returns value of given attribute. If <paramref name="at"/> is null, returns an empty string.
        /// </summary>
        /// <param name="at"></param>
        /// <returns></returns>
        public static string StringFromNullXmlAttribute(XmlAttribute at)
        {
            if (at == null) { return ""; }
            return at.Value;
        }

        /// <summary>
        /// Returns InnerText of given element. If <paramref name="el"/> is null, returns an empty string.
        /// </summary>
        /// <param name="el"></param>
        /// <returns></returns>
        public static string StringFromNullXmlElement(XmlElement el)
        {
            return StringFromNullXmlElement(el, "");
        }

        /// <summary>
        /// Returns InnerText of given element. If <paramref name="el"/> is null, returns an <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="el"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static string StringFromNullXmlElement(XmlElement el, string defaultValue)
        {
            if (el == null)
            {
                return defaultValue;
            }
            return el.InnerText;
        }

        /// <summary>
        /// Returns converted string of given <paramref name="val" />. If <paramref name="val" /> is DBNull this function returns empty string. Example: StringFromDBNull(System.DBNull.Value) returns "".
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string StringFromDBNull(object val)
        {
            return StringFromDBNull(val, "", false);
        }

        /// <summary>
        /// Returns converted string of given object.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="defaultValue"></param>
        /// <param name="defaultIfEmpty"></param>
        /// <returns></returns>
        public static string StringFromDBNull(object val, string defaultValue, bool defaultIfEmpty)
        {
            if (IsDBNull(val))
                return defaultValue;

            // When defaultIfEmpty is set, whitespace-only text also gives defaultValue. Otherwise
            // the text is returned untrimmed.
            if (defaultIfEmpty)
                if (val.ToString().Trim().Length == 0)
                    return defaultValue;

            return Convert.ToString(val);
        }

        /// <summary>
        /// Returns converted boolean of given <paramref name="val" />. If val is DBNull this function returns false. Example: BoolFromDBNull(System.DBNull.Value) returns false.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool BoolFromDBNull(object val)
        {
            return BoolFromDBNull(val, false);
        }

        /// <summary>
        /// Returns converted boolean of given <paramref name="val" />.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static bool BoolFromDBNull(object val, bool defaultValue)
        {
            if (IsDBNull(val))
                return defaultValue;

            // Numbers give true when non-zero. Strings must be "True" or "False" in any case, and
            // other text throws FormatException.
            return Convert.ToBoolean(val);
        }

        /// <summary>
        /// Replaces null int to DBNull.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static object NullDBNull(int? val)
        {
            if (!val.HasValue)
                return DBNull.Value;

            return val;
        }

        /// <summary>
        /// Returns converted int of given <paramref name="val" />. If <paramref name="val" /> is DBNull this function returns 0. Example: IntFromDBNull(System.DBNull.Value) returns 0.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static int IntFromDBNull(object val)
        {
            if (IsDBNull(val))
                return 0;

            // Doubles are rounded to even: 2.5 gives 2 and 3.5 gives 4. Strings are parsed with
            // the current culture.
            return Convert.ToInt32(val);
        }

        /// <summary>
        /// Returns converted int of given <paramref name="val" />.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int IntFromDBNull(object val, int defaultValue)
        {
            if (IsDBNull(val))
                return defaultValue;

            return Convert.ToInt32(val);
        }

        /// <summary>
        /// Returns converted int of given parameter. If parameter is DBNull this function returns defaultValue. If there is no given parameter in Dictionay this function returns defaultValue.
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="keyName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int IntFromDBNull(ref Dictionary<string, string> parameters, string keyName, int defaultValue)
        {
            if (!parameters.ContainsKey(keyName))
                return defaultValue;

            object val = parameters[keyName];
            // Dictionary values are strings, so only a null value reaches this default.
            // Non-numeric text throws FormatException.
            if (IsDBNull(val))
                return defaultValue;

            return Convert.ToInt32(val);
        }

        /// <summary>
        /// Returns converted single of given <paramref name="val" />. If <paramref name="val" /> is DBNull this function returns zero.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static float SingleFromDBNull(object val)
        {
            if (IsDBNull(val))
                return 0f;

            return Convert.ToSingle(val);
        }

        /// <summary>
        /// Returns true if parameter is null or DBNull, otherwise false.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool IsDBNull(object val)
        {
            if (val == null)
            {
                return true;
            }
            // DBNull.Value is a single shared instance, so a reference comparison is enough.
            if (val == DBNull.Value)
            {
                return true;
            }
            return false;
        }

        public static bool IsDBNullEmpty(object val)
        {
            if (IsDBNull(val))
                return true;

            if (val is string)
                if (((string)val).Trim().Length == 0)
                    return true;

            return false;
        }

        public static bool DBNullBool(object val)
        {
            if (val == null) { return false; }
            if (val == DBNull.Value) { return false; }
            return Convert.ToBoolean(val);
        }

        /// <summary>
        /// Returns DBNull if parameter was empty and string if parameter is not empty.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static object DBNullStringEmpty(string val)
        {
            // A null val throws. Whitespace-only text maps to DBNull, and other text is returned
            // untrimmed.
            if (val.Trim().Length == 0)
                return DBNull.Value;

            return val;
        }
  }
}
