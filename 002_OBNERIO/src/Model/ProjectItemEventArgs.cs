namespace RENVOTEC.Crawler.API.Model
{
	/// <summary>
	/// Event argument class for project item event.
	/// </summary>
	public class ProjectItemEventArgs
	{
		/// <summary>
		/// Holds the item exactly as passed to the constructor; a null item is stored and returned
		/// by Item unchanged.
		/// </summary>
		private ProjectItem projectItem;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectItemEventArgs"/> class.
		/// </summary>
		/// <param name="projectItem">The project item.</param>
		public ProjectItemEventArgs(ProjectItem projectItem)
		{
			this.projectItem = projectItem;
		}

		/// <summary>
		/// Gets the project item.
		/// </summary>
		/// <value>The item.</value>
		public ProjectItem Item	{
			get { return projectItem; }
		}
	}
}
