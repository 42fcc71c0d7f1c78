/*
 * Finds node classes marked with a NodeInfo attribute and files them by category and by full type
 * name. It also holds the dataset and table adapters used to load action data. The constructor
 * records the newest instance in Current. It also hooks an assembly resolver once per process,
 * which looks for missing dependencies in the Plugins folder next to the executable and then in
 * the executable's folder. Initialize and InitializeDomain scan pluginsPath for DLLs and pass each
 * marked class to RegisterNodeType. RegisterNamespace does the same for the types of one
 * namespace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using RENVOTEC.Crawler.API.Data;
using RENVOTEC.Crawler.API.Data.ActionsDataSetTableAdapters;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Properties;
using RENVOTEC.Crawler.API.Utils;

namespace RENVOTEC.Crawler.API
{
	/// <summary>
	/// Singleton class for managing plugins.
	/// </summary>

	public class PluginManager : IDisposable
	{
		/// <summary>
		/// Current <see cref="PluginManager"/> (instance) that handles plugin management
		/// </summary>

		public static PluginManager Current;
		internal ActionsDataSet actionsDS;
		internal ActionsTableAdapter actionsTA;
		internal ActionMetaTableAdapter actionsMetaTA;
		internal ActionMetaDataTableAdapter actionsMetaDataTA;
		internal string pluginsPath = "";
		internal string referencesPath = "";
		/// <summary>
		/// Static, so the resolver is attached only once even when several PluginManager instances
		/// are created.
		/// </summary>
		private static bool asmResolveSet = false;

		/// <summary>
		/// Category name mapped to a dictionary from full type name to NodeInfo. Both levels are
		/// SortedDictionary instances, so categories and types enumerate in key order.
		/// </summary>
		private SortedDictionary<string, SortedDictionary<string, NodeInfo>> nodeTypes =
			new SortedDictionary<string, SortedDictionary<string, NodeInfo>>();
		/// <summary>
		/// Full type name mapped to NodeInfo across all categories, used by FindNodeInfo. The first
		/// registration of a name wins.
		/// </summary>
		private SortedDictionary<string, NodeInfo> allTypes =
			new SortedDictionary<string, NodeInfo>();



		/// <summary>
		/// Constructor
		/// </summary>
		/// 
		public PluginManager(string plugsPath)
		{
			Current = this;
			pluginsPath = plugsPath;
			actionsDS = new ActionsDataSet();
			actionsTA = new ActionsTableAdapter();
			actionsMetaTA = new ActionMetaTableAdapter();
			actionsMetaDataTA = new ActionMetaDataTableAdapter();

			if (!asmResolveSet)
			{
				AppDomain.CurrentDomain.AssemblyResolve += AppDomain_AsmResolve;
				asmResolveSet = true;
			}
		}

		internal static Assembly LoadAssembly(string aPath)
		{
			if (!File.Exists(aPath)) return null;

			// The extension after the last dot is swapped for .pdb, for example
			// C:\app\Plugins\A.dll becomes C:\app\Plugins\A.pdb. The symbols are loaded from bytes
			// together with the assembly only when that file exists.
			string aPath2 = aPath.Substring(0, aPath.LastIndexOf('.')) + ".pdb";
			byte[] data = File.ReadAllBytes(aPath);
			if (File.Exists(aPath2))
			{
				byte[] data2 = File.ReadAllBytes(aPath2);
				return Assembly.Load(data, data2, SecurityContextSource.CurrentAssembly);
			}
			return Assembly.Load(data);
		}

		static Assembly AppDomain_AsmResolve(object sender, ResolveEventArgs args)
		{
			string nm = args.Name.Contains(',')
				            ? args.Name.Substring(0, args.Name.IndexOf(','))
				            : args.Name.Replace(".dll", "");
			if (nm.EndsWith("resources")) return null;
			nm += ".dll";
			string appath = Application.ExecutablePath.Substring(0,
				Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
			string strplugspath = appath + "Plugins" + Path.DirectorySeparatorChar;
			// The Plugins subfolder is checked before the executable's own folder, so a copy there
			// takes precedence. A name found in neither folder returns null.
			if (File.Exists(strplugspath + nm))
			{
				return LoadAssembly(strplugspath + nm);
			}
			if (!File.Exists(appath + nm)) return null;
			return LoadAssembly(appath + nm);
		}

		/// <summary>
		/// <see cref="IDisposable.Dispose"/>
		/// </summary>
		/// 
		public virtual void Dispose()
		{
			// This disposes the dataset and all three adapters created in the constructor.
			actionsDS.Dispose();
			actionsTA.Dispose();
			actionsMetaTA.Dispose();
			actionsMetaDataTA.Dispose();
		}

		/// <summary>
		/// Finds the node info.
		/// </summary>
		/// <param name="typeName">Name of the type.</param>
		/// <returns></returns>
		public NodeInfo FindNodeInfo(string typeName)
		{
			if (allTypes.ContainsKey(typeName))
				return allTypes[typeName];
			return null;
		}

		/// <summary>
		/// Gets all execution node info categories.
		/// </summary>
		/// <returns></returns>
		public List<string> GetCategoryNames()
		{
			List<string> retval = new List<string>();
			foreach (string catName in nodeTypes.Keys)
			{
				retval.Add(catName);
			}
			return retval;
		}

		/// <summary>
		/// Gets all execution node info for category.
		/// </summary>
		/// <param name="category">The category.</param>
		public SortedDictionary<string, NodeInfo> GetCategoryTypes(string category)
		{
			if (nodeTypes.ContainsKey(category))
			{
				return nodeTypes[category];
			}
			// When the category is unknown, this returns a new empty dictionary that is not
			// stored. When the category exists, it returns the live inner dictionary, so changes
			// made by a caller affect the registry.
			return new SortedDictionary<string, NodeInfo>();
		}

		/// <summary>
		/// Registers the namespace.
		/// </summary>
		/// <param name="nsName">Name of the namespace.</param>
		public void RegisterNamespace(string nsName)
		{
			Type[] types = Misc.GetNamespaceTypes(nsName);
			foreach (Type type in types)
			{
				RegisterNodeType(type);
			}
		}

		/// <summary>
		/// Registers the execution node type.
		/// </summary>
		/// <param name="nodeType">Type of the node class</param>
		/// <param name="nodeInfo">Node info for node type</param>
		/// 
		public void RegisterNodeType(Type nodeType, NodeInfo nodeInfo = null)
		{
			NodeInfo info = nodeInfo;
			// With no NodeInfo supplied, the type must carry exactly one NodeInfo attribute; types
			// with none or with several are silently skipped.
			if (info == null)
			{
				var infoAttributes = nodeType.GetCustomAttributes(typeof(NodeInfo), false);
				if (infoAttributes.Length == 1)
				{
					info = (NodeInfo)infoAttributes[0];
					info.nodeType = nodeType;
				}
				else
				{
					return;
				}
			}
			// The first NodeInfoIcon attribute on the type is used. Otherwise the icon falls back
			// to the DefaultNode resource. Either way it is loaded right away.
			var iconMeta = nodeType.GetCustomAttributes(typeof(NodeInfo.NodeInfoIcon), false);
			if (iconMeta.Length > 0)
			{
				NodeInfo.NodeInfoIcon icon = (NodeInfo.NodeInfoIcon)iconMeta[0];
				info.icon = icon;
				icon.Load();
			}
			else
			{
				NodeInfo.NodeInfoIcon icon = new NodeInfo.NodeInfoIcon(typeof(Resources), "DefaultNode");
				info.icon = icon;
				icon.Load();
			}
			// The category is trimmed, and a blank one is filed under "General".
			string category = info.Category.Trim();
			if (category.Length == 0)
				category = "General";

			if (!nodeTypes.ContainsKey(category))
				nodeTypes.Add(category, new SortedDictionary<string, NodeInfo>());
			var categoryTypes = nodeTypes[category];
			// A type name already present in its category keeps its first NodeInfo; the new one is
			// not added.
			if (categoryTypes.ContainsKey(info.nodeType.FullName))
			{
				Exception ex = new Exception("Node with same name is already registered!");
				ex.HelpLink = "err1";
			}
			else
			{
				categoryTypes.Add(info.nodeType.FullName, info);
			}
			// Here the key comes from the nodeType parameter, while the category dictionary above
			// uses info.nodeType.FullName. Both callers in this class set the two to the same
			// type.
			if (!allTypes.ContainsKey(nodeType.FullName))
			{
				allTypes.Add(nodeType.FullName, info);
			}
		}

		/// <summary>
		/// Load crawler data for specified data type
		/// </summary>
		/// <param name="dataType">Crawler data type</param>
		public void DataLoad(CrawlerDataType dataType)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			DataLoad(dataType, ref parameters);
		}

		/// <summary>
		/// Loads the specified data type.
		/// </summary>
		/// <param name="dataType">Crawler data type</param>
		/// <param name="parameters">The parameters.</param>
		public void DataLoad(CrawlerDataType dataType, ref Dictionary<string, string> parameters)
		{
			int dataId = Null.IntFromDBNull(ref parameters, "DataID", -1);
			switch (dataType)
			{
				case CrawlerDataType.Actions:
					actionsTA.Fill(actionsDS.Actions);
					break;
				case CrawlerDataType.ActionMeta:
					int actionID = Null.IntFromDBNull(ref parameters, "ActionType", 0);
					// When the ActionType read gives a positive id, only that action type's meta
					// rows are filled; otherwise the whole ActionMeta table is filled.
					if (actionID > 0)
					{
						actionsMetaTA.FillByActionType(actionsDS.ActionMeta, actionID);
					}
					else
					{
						actionsMetaTA.Fill(actionsDS.ActionMeta);
					}

					break;
				case CrawlerDataType.ActionMetaData:
					actionsMetaDataTA.Fill(actionsDS.ActionMetaData);
					break;
			}
		}


		/// <summary>
		/// Method that should be called to initialize all derived execution node types
		/// </summary>
		public void Initialize()
		{
			DirectoryInfo di = new DirectoryInfo(pluginsPath);
			foreach (FileInfo fileInfo in di.GetFiles("*.dll"))
			{
				byte[] pluginAsm = File.ReadAllBytes(fileInfo.FullName);
				string pdbPath = fileInfo.FullName.Replace(".dll", ".pdb");
				byte[] pluginPdb = File.Exists(pdbPath) ? File.ReadAllBytes(pdbPath) : null;
				// Each DLL is loaded from its bytes, with its .pdb bytes when a matching file
				// exists. Then every class carrying exactly one NodeInfo attribute is registered
				// with its nodeType set.
				Assembly plugAsm = Assembly.Load(pluginAsm, pluginPdb);
				Type[] types = plugAsm.GetTypes();
				foreach (Type type in types)
				{
					if (type.IsClass)
					{
						var infoAttributes = type.GetCustomAttributes(typeof(NodeInfo), false);
						if (infoAttributes.Length == 1)
						{
							NodeInfo info = (NodeInfo)infoAttributes[0];
							info.nodeType = type;
							RegisterNodeType(type, info);

						}
					}
				}
			}
		}

		/// <summary>
		/// Initializes the new appdomain.
		/// </summary>
		/// <param name="domain">The domain.</param>
		public void InitializeDomain(ProjectDomain domain)
		{
			DirectoryInfo di = new DirectoryInfo(pluginsPath);
			foreach (FileInfo fileInfo in di.GetFiles("*.dll"))
			{
				byte[] pluginAsm = File.ReadAllBytes(fileInfo.FullName);
				string pdbPath = fileInfo.FullName.Replace(".dll", ".pdb");
				byte[] pluginPdb = File.Exists(pdbPath) ? File.ReadAllBytes(pdbPath) : null;
				// This loads by assembly name into the given ProjectDomain's domain rather than
				// from bytes. The registration rules are the same as in Initialize.
				Assembly plugAsm = domain.domain.Load(AssemblyName.GetAssemblyName(fileInfo.FullName));
				Type[] types = plugAsm.GetTypes();
				foreach (Type type in types)
				{
					if (type.IsClass)
					{
						var infoAttributes = type.GetCustomAttributes(typeof(NodeInfo), false);
						if (infoAttributes.Length == 1)
						{
							NodeInfo info = (NodeInfo)infoAttributes[0];
							info.nodeType = type;
							RegisterNodeType(type, info);
						}
					}
				}
			}
		}


		/// <summary>
		/// Sets the connection string.
		/// </summary>
		/// <param name="connString">The connection string.</param>
		public static void SetConnectionString(string connString)
		{
			if (Settings.Default.renvotec_crawler_ConnectionString != connString)
			{
				// The generated property has only a getter, so the value is written straight into
				// PropertyValues, and only when it differs from the current one.
				Settings.Default.PropertyValues["renvotec_crawler_ConnectionString"].PropertyValue = connString;
			}
		}

		/// <summary>
		/// Gets or sets the references path.
		/// </summary>
		/// <value>
		/// The references path.
		/// </value>
		public string ReferencesPath
		{
			get { return referencesPath; }
			set { referencesPath = value; }
		}

		/// <summary>
		/// Gets the node types.
		/// </summary>
		/// <value>
		/// The node types.
		/// </value>
		public SortedDictionary<string, SortedDictionary<string, NodeInfo>> NodeTypes
		{
			get
			{
				return nodeTypes;
			}
		}
	}
}
