using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Properties;

namespace RENVOTEC.Crawler.API
{
	/// <summary>
	/// Base class for plugins
	/// </summary>
	public class Plugin
	{
		/// <summary>
		/// Parameterless constructor; this base class carries no state of its own.
		/// </summary>
		public Plugin()
		{				
		}
	}
}
