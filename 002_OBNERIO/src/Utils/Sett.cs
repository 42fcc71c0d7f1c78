/*
 * Sett keeps named settings in a SettDataSet, where each SettingsSet row (looked up by name) owns
 * Settings rows that hold a string Value and a byte[] DataValue. String and byte values go through
 * SetSett and GetSett/GetSettData, which use the set "general" when no set is named. Whole objects
 * go through SaveObject and LoadObject, which read and write public properties by reflection and
 * convert them with Misc's string and byte helpers. Load(string) replaces fileName, and both
 * autosave writes and the parameterless Load use that path.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using RENVOTEC.Crawler.API.Data;
using RENVOTEC.Crawler.API.Utils;

namespace RENVOTEC.Crawler.API.Utils
{
  /// <summary>
  /// Object oriented use of XML file and Dataset for settings.xml
  /// </summary>
  [Serializable()]
  public class Sett : IDisposable
  {
    /// <summary>
    /// Relative default path, so it resolves against the process's current directory until
    /// Load(string) replaces it.
    /// </summary>
    private string fileName = "settings.xml";
    private SettDataSet settDataSet = new SettDataSet();
    /// <summary>
    /// When true, SetSett and SaveObject write the whole data set to fileName right after each
    /// change.
    /// </summary>
    private bool autoSave = false;

    public void Dispose() 
    {
      if (settDataSet != null) {
        // The field is nulled, so any later call on this instance dereferences null and throws.
        settDataSet.Dispose();
        settDataSet = null;
      }
    }

    public Sett()
    {
      autoSave = false;
    }

    public Sett(bool auto)
    {
      autoSave = auto;
    }

    private static string EscapeFilterValue(string val)
    {
      // Doubles single quotes so a value like a'b becomes a''b inside the quoted Select filter
      // literal. Null becomes an empty string.
      return val == null ? "" : val.Replace("'", "''");
    }

    public void SetSett(string propName, string val)
    {
      SetSett("general", propName, val);
    }
    public void SetSett(string propName, byte[] valData)
    {
      SetSett("general", propName, "", valData);
    }
    public void SetSett(string setName, string propName, string val, byte[] valData = null)
    {
      DataRow[] setArr = settDataSet.SettingsSet.Select("Name = '" + EscapeFilterValue(setName) + "'");
      SettDataSet.SettingsSetRow set = null;

      // Stores an empty array rather than null in DataValue, so GetSettData callers always get an
      // array back.
      if (valData == null)
        valData = new byte[0];

      // A missing set is created, so setArr then has exactly one row. If two or more sets share
      // the name, the next branch is skipped and nothing is stored.
      if (setArr.Length == 0)
      {
        setArr = new DataRow[1] { settDataSet.SettingsSet.AddSettingsSetRow(setName) };          
      }

      if (setArr.Length == 1)
      {
        set = (SettDataSet.SettingsSetRow)setArr[0];
        bool settFound = false;
        SettDataSet.SettingsRow sr = null;
        // Linear scan of the set's child rows. The first exact, case-sensitive name match is
        // updated in place, otherwise a new child row is added.
        foreach (SettDataSet.SettingsRow aSr in set.GetSettRows())
        {
          if (aSr.Name == propName) {
            settFound = true;
            sr = aSr;
            break;
          }
        }
        if (settFound) {
          sr.Value = val;
          sr.DataValue = valData;
        } else {
          sr = settDataSet.Settings.AddSettingsRow(propName, val, set, valData);
        }
        if (autoSave)
        {
          // AcceptChanges commits the pending row edits before the schema-less XML overwrites
          // fileName.
          settDataSet.AcceptChanges();
          settDataSet.WriteXml(fileName, System.Data.XmlWriteMode.IgnoreSchema);
        }
      }
    }

    public byte[] GetSettData(string settName)
    {
      return GetSettData("general", settName);
    }
    public byte[] GetSettData(string settName, string propName)
    {
      // Returns an empty array unless exactly one set matches and holds the property. A row
      // written only through the string overload also yields an empty array.
      DataRow[] setArr = settDataSet.SettingsSet.Select("Name = '" + EscapeFilterValue(settName) + "'");
      SettDataSet.SettingsSetRow set = null;
      if (setArr.Length == 1)
      {
        set = (SettDataSet.SettingsSetRow)setArr[0];
        foreach (SettDataSet.SettingsRow sr in set.GetSettRows())
        {
          if (sr.Name == propName) {
            return sr.DataValue;
          }
        }
      }
      return new byte[0];
    }

    public string GetSett(string propName, string defaultValue)
    {
      return GetSett("general", propName, defaultValue);
    }
    public string GetSett(string settName, string propName, string defaultValue)
    {
      // The default survives when there is no set, a duplicate set, or no matching property.
      string val = defaultValue;
      DataRow[] setArr = settDataSet.SettingsSet.Select("Name = '" + EscapeFilterValue(settName) + "'");
      SettDataSet.SettingsSetRow set = null;
      if (setArr.Length == 1)
      {        
        set = (SettDataSet.SettingsSetRow)setArr[0];
        foreach (SettDataSet.SettingsRow sr in set.GetSettRows())
        {
          if (sr.Name == propName) {
            val = sr.Value;
            break;
          }
        }
      }
      return val;
    }

    public string SerializeXml()
    {
      StringBuilder stringBuilder = new StringBuilder();
      // The writer uses the invariant culture, and the XML is returned instead of written to a
      // file.
      StringWriter stringWriter = new StringWriter(stringBuilder, CultureInfo.InvariantCulture);
      settDataSet.WriteXml(stringWriter);
      stringWriter.Close();
      return stringBuilder.ToString();
    }
    // 
    // File save & load
    public void Save(ref StringWriter writer)
    {
      // Exceptions from writing are caught and dropped, so the caller cannot tell whether anything
      // was written.
      try {
        settDataSet.WriteXml(writer, System.Data.XmlWriteMode.IgnoreSchema);
      }
      catch (Exception) {
      }
    }

    public void Save(string filePath)
    {
      // written beside the old file first: a failed write keeps it and reaches the caller
      settDataSet.WriteXml(filePath + ".tmp", System.Data.XmlWriteMode.IgnoreSchema);
      // The two-argument File.Move throws if the target exists, so the old file is deleted first.
      // Save does not change fileName.
      if (File.Exists(filePath))
        File.Delete(filePath);
      File.Move(filePath + ".tmp", filePath);
    }

    public void Load(byte[] data)
    {
      // Clearing first keeps rows from an earlier load from mixing with the new data. This
      // overload leaves fileName as it was.
      settDataSet.Clear();
      MemoryStream ms = new MemoryStream(data);
      TextReader txtReader = new StreamReader(ms);
      settDataSet.ReadXml(txtReader, System.Data.XmlReadMode.IgnoreSchema);
      txtReader.Dispose();
      ms.Dispose();
    }
    public void Load(string filePath)
    {
      settDataSet.Clear();
      
      if (File.Exists(filePath))
        settDataSet.ReadXml(filePath, System.Data.XmlReadMode.IgnoreSchema);

      // Assigned even when the file does not exist, so a later autosave creates it at this path.
      fileName = filePath;
    }
    public void Load()
    {      
      // Unlike the other overloads this does not clear first, so rows already in the data set are
      // kept.
      if (File.Exists(fileName))
        settDataSet.ReadXml(fileName, System.Data.XmlReadMode.IgnoreSchema);
    }
    //
    // Object save & load
    //
    public void LoadObject(object obj, string objName)
    {
      DataRow[] setArr = settDataSet.SettingsSet.Select("Name = '" + EscapeFilterValue(objName) + "'");
      SettDataSet.SettingsSetRow set = null;

      if (setArr.Length == 1)
      {
        set = (SettDataSet.SettingsSetRow)setArr[0];

        Type type = obj.GetType();
        foreach (SettDataSet.SettingsRow sr in set.GetSettRows())
        {
          // Rows whose names match no public property of the object's runtime type are ignored.
          var prop = type.GetProperty(sr.Name);
          if (prop != null)
          {
            object initobj = null;
            // Only an ObjectTransform property passes its current value on as initobj to the Misc
            // converters.
            switch (prop.PropertyType.Name)
            {
              case "ObjectTransform":
                initobj = prop.GetValue(obj, null);
              break;
            }

            object value;
            // "_od" marks a value stored as bytes. SaveObject writes it for Single properties, and
            // Misc.GetObjectFromData converts only Single back.
            if (sr.Value == "_od" && sr.DataValue.Length > 0)
            {
              value = Misc.GetObjectFromData(sr.DataValue, prop.PropertyType, initobj);
            }
            else
            {
              value = Misc.GetObjectFromString(sr.Value, prop.PropertyType, initobj);
            }
            
            // A null result, from an unsupported type name, leaves the property unchanged.
            if (value != null)
            {
              if (prop.CanWrite)
                prop.SetValue(obj, value, null);
              else
                Debug.WriteLine("Object Load: Could no assign property: " + prop.Name);
            }
          }
        }
      }    
    }
    public void LoadControl(Control cont)
    {
      // The control's Name is the set name, so controls that share a Name share one set.
      LoadObject(cont, cont.Name);
    }

    public void SaveObject(object obj, string objName, string[] propNames)
    {
      DataRow[] setArr = settDataSet.SettingsSet.Select("Name = '" + EscapeFilterValue(objName) + "'");      
      SettDataSet.SettingsSetRow setRow = null;

      if (setArr.Length == 1)
        setRow = (SettDataSet.SettingsSetRow)setArr[0];
      else
      {
        setRow = settDataSet.SettingsSet.AddSettingsSetRow(objName);
      }
      
      // Existing rows are deleted, and the AcceptChanges below removes them. The set then holds
      // only the listed properties.
      foreach (SettDataSet.SettingsRow sr in setRow.GetSettRows())
      {
        sr.Delete();
      }

      settDataSet.AcceptChanges();

      Type type = obj.GetType();
      foreach (string prop in propNames)
      {
        PropertyInfo pr = type.GetProperty(prop);
        if (pr != null)
        {
          // Properties of any other type get no row. For example, Point(10,20) is stored as
          // "10;20", a Color as its ARGB integer, and a FormWindowState as its enum name;
          // GetObjectFromString parses each of these back.
          switch (pr.PropertyType.Name)
          {
            case "Point":
              settDataSet.Settings.AddSettingsRow(pr.Name, Misc.GetStringFromValue(pr.GetValue(obj, null)), setRow, new byte[0]);
            break;
            case "Size":
              settDataSet.Settings.AddSettingsRow(pr.Name, Misc.GetStringFromValue(pr.GetValue(obj, null)), setRow, new byte[0]);
            break;
            case "FormWindowState":
              settDataSet.Settings.AddSettingsRow(pr.Name, pr.GetValue(obj, null).ToString(), setRow, new byte[0]);
            break;
            case "Boolean":
              settDataSet.Settings.AddSettingsRow(pr.Name, pr.GetValue(obj, null).ToString(), setRow, new byte[0]);
            break;
            case "String":
              settDataSet.Settings.AddSettingsRow(pr.Name, Convert.ToString(pr.GetValue(obj, null)), setRow, new byte[0]);
            break;
            case "Int64":
              settDataSet.Settings.AddSettingsRow(pr.Name, pr.GetValue(obj, null).ToString(), setRow, new byte[0]);
            break;
            case "Int32":
              settDataSet.Settings.AddSettingsRow(pr.Name, pr.GetValue(obj, null).ToString(), setRow, new byte[0]);
            break;
            case "Single":
              float val = (float)pr.GetValue(obj, null);
              settDataSet.Settings.AddSettingsRow(pr.Name, "_od", setRow, Conv.SingleData(val));
            break;
            case "Color":
              Color clr = (Color)pr.GetValue(obj, null); 
              settDataSet.Settings.AddSettingsRow(pr.Name, clr.ToArgb().ToString(), setRow, new byte[0]);
            break;
          }
        }
      }
      
      if (autoSave)
      {
        // The whole data set is written here. Rows added since the AcceptChanges above stay
        // uncommitted in memory.
        settDataSet.WriteXml(fileName, System.Data.XmlWriteMode.IgnoreSchema);
      }

    }
    public void SaveControl(Control cont, string[] propNames)
    {
      SaveObject(cont, cont.Name, propNames);
    }
    //
    // Other methods
    //
    public static DockPanel FindDockPanel(System.Windows.Forms.Control cont)
    {
      // Walks up the Parent chain and returns the first DockPanel found, including cont itself. It
      // returns null at the top-level control.
      if (cont is DockPanel)
        return (DockPanel)cont;

      if (cont.Parent != null)
        return FindDockPanel(cont.Parent);
      
      return null;
    }

    public static string GetDataSetXmlString(DataSet dataSet)
    {
      StringBuilder xmlStr = new StringBuilder();
      TextWriter tWriter = new StringWriter(xmlStr);
      // Writes any DataSet's rows without schema to a string, the same way Save does to a file.
      dataSet.WriteXml(tWriter, System.Data.XmlWriteMode.IgnoreSchema);
      tWriter.Dispose();
      return xmlStr.ToString();
    }

  }
}
