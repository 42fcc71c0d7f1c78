/*
 * Builds and serializes a tree of project entries, where each item owns a ListEx of child items
 * and listens to that list's Added, Removed and Changed events. When a child is added or removed,
 * the owning item sets or clears the child's project and parent links. It then forwards the same
 * event to the project's root item. That way the root hears about every change anywhere in the
 * tree. PutXml and SetXml walk the same tree recursively to write it to XML and rebuild it.
 */
using System;
using System.Xml;
using RENVOTEC.Crawler.API.Properties;
using RENVOTEC.Crawler.API.Utils;

namespace RENVOTEC.Crawler.API.Model
{
	[Serializable]
	public class ProjectItem
	{
		internal Project project;
		internal string name = "Other";
		internal ListEx<ProjectItem> items = new ListEx<ProjectItem>();
		internal ProjectItemType type = ProjectItemType.Other;
		internal ProjectItem parent = null;
		/// <summary>
		/// True only while a nested item is forwarding an event to this root item; while it is set,
		/// the root's handlers skip the ownership step so the forwarded item keeps the project and
		/// parent its real owner gave it.
		/// </summary>
		internal bool rootNotify = false;
		public event ListEx<ProjectItem>.ListExItemEventHandler Changed;
		/// <summary>
		/// For Program items this holds the linked Program; Name changes are copied to it and its
		/// id is saved as obj_id.
		/// </summary>
		internal object projectObject = null;
		internal int projectObjectID = -1;
		/// <summary>
		/// Stored HTML-encoded in XML and decoded on load.
		/// </summary>
		internal string data = "";
		internal string path = "";
		internal int startIndex = -1;

		public enum ProjectItemType
		{
			Other = 0,
			Project,
			Folder,
			Program,
			Script,
			Reference
		}


		public ProjectItem()
		{
			// Tag points back to this item so handlers of the list's events can reach its owner.
			items.Tag = this;
			items.Changed += new EventHandler(ItemsOnChanged);
			items.Added +=new ListEx<ProjectItem>.ListExItemEventHandler(ItemsOnAdded);
			items.Removed +=new ListEx<ProjectItem>.ListExItemEventHandler(ItemsOnRemoved);
		}
		internal void OnChanged(object sender, ProjectItem chItem)
		{
			// Listeners get the item that actually changed, which may be a descendant rather than
			// this item.
			if (Changed != null)
				Changed(sender, new ListEx<ProjectItem>.ListExItemEventArgs<ProjectItem>(chItem));
			if (project != null)
			{

				// The root skips forwarding, which ends the chain after one hop; without this
				// check the root would call itself forever.
				if (this != project.rootProjectItem)
				{
					project.rootProjectItem.rootNotify = true;
					project.rootProjectItem.OnChanged(sender, chItem);
					project.rootProjectItem.rootNotify = false;
				}
			}

		}
		private void ItemsOnRemoved(object sender, ListEx<ProjectItem>.ListExItemEventArgs<ProjectItem> listExItemEventArgs)
		{
			if (!rootNotify)
			{
				listExItemEventArgs.Item.project = null;
				listExItemEventArgs.Item.parent = null;
			}
			if (project != null && this != project.rootProjectItem)
			{
				project.rootProjectItem.rootNotify = true;
				// This raises the root list's Removed event without touching the root list's
				// contents. The root's handler runs with rootNotify set, so it does not detach the
				// item a second time.
				project.rootProjectItem.items.OnRemoved(listExItemEventArgs.Item);
				project.rootProjectItem.rootNotify = false;
			}
		}

		private void ItemsOnAdded(object sender, ListEx<ProjectItem>.ListExItemEventArgs<ProjectItem> listExItemEventArgs)
		{
			// Example: F.items.Add(C) sets C.project to F.project and C.parent to F. It then
			// raises R.items.OnAdded(C) on the root R, and R leaves C.parent as F because
			// rootNotify is true.
			if (!rootNotify)
			{
				listExItemEventArgs.Item.project = project;
				listExItemEventArgs.Item.parent = this;		
			}

			if (project != null)
			{
				if (this != project.rootProjectItem)
				{
					project.rootProjectItem.rootNotify = true;
					project.rootProjectItem.items.OnAdded(listExItemEventArgs.Item);
					project.rootProjectItem.rootNotify = false;
				}
			}
		}

		private void ItemsOnChanged(object sender, EventArgs eventArgs)
		{
			if (!rootNotify) // the root was told by the nested item's OnChanged
				OnChanged(sender, this);

			// ListEx raises Changed after Added or Removed, so the root also gets a list-changed
			// signal for edits at any depth.
			if (project != null)
			{
				if (this != project.rootProjectItem)
				{
					project.rootProjectItem.rootNotify = true;
					project.rootProjectItem.items.OnChanged();
					project.rootProjectItem.rootNotify = false;
				}
			}
		}

		public string Name
		{
			get { return name; }
			set {
				name = value;
				if (project != null)
				{
					// Renaming the root item also renames the project. The inequality check avoids
					// a redundant assignment when the project already has this name.
					if (this == project.rootProjectItem)
					{
						if (project.Name != name)
						{
							project.Name = name;
						}

					}
					OnChanged(this, this);
				}
				if (projectObject is Program)
				{
					((Program)projectObject).Name = name;
				}
			}
		}

		public ProjectItemType Type
		{
			get { return type; }
			set { type = value; }
		}

		public Project Project
		{
			get { return project; }
		}

		public ListEx<ProjectItem> Items
		{
			get { return items; }
		}

		public ProjectItem Parent
		{
			get { return parent; }
		}

		public int ProjectObjectID
		{
			get { return projectObjectID; }
			set { projectObjectID = value; }
		}

		public object ProjectObject
		{
			get { return projectObject; }
		}


		public override string ToString()
		{
			return name;
		}

		internal void PutXml(XmlElement itemEl)
		{
			if (projectObject is Program)
			{
				// The ID is refreshed from the linked Program before writing, so the saved obj_id
				// matches the program's current id.
				projectObjectID = ((Program)projectObject).id;
			}
			Misc.CreateAppendXmlElement(itemEl, "name", name);
			Misc.CreateAppendXmlElement(itemEl, "obj_id", "" + projectObjectID);
			Misc.CreateAppendXmlElement(itemEl, "type", "" + (int)type);
			Misc.CreateAppendXmlElement(itemEl, "data", System.Net.WebUtility.HtmlEncode(data));
			XmlElement itemsEl = Misc.CreateAppendXmlElement(itemEl, "items", "");
			foreach (ProjectItem pInfo in items)
			{
				XmlElement childEl = Misc.CreateAppendXmlElement(itemsEl, "item", "");
				pInfo.PutXml(childEl);
			}
		}

		internal void SetXml(XmlElement itemEl)
		{
			name = Misc.GetChildElementXml(itemEl, "name");
			// Conv.StringToInt returns the supplied default when parsing fails, so a missing or
			// unreadable value keeps the field's current value.
			projectObjectID = Conv.StringToInt(Misc.GetChildElementXml(itemEl, "obj_id"), projectObjectID); 
			type = (ProjectItemType)Conv.StringToInt(Misc.GetChildElementXml(itemEl, "type"), (int)type);
			data = System.Net.WebUtility.HtmlDecode(Misc.GetChildElementXml(itemEl, "data", ""));
			if (type == ProjectItemType.Program)
			{
				// This needs project to be set first, which is why callers assign project before
				// calling SetXml.
				Program p = project.GetProgramByID(projectObjectID);
				projectObject = p;
			}

			XmlElement itemsEl = itemEl["items"];
			foreach (XmlElement childEl in itemsEl.ChildNodes)
			{
				ProjectItem pInfo = new ProjectItem();
				// project and parent are set before the recursive SetXml because the child may
				// look up its Program through project. items.Add then raises Added, and
				// ItemsOnAdded assigns the same values again.
				pInfo.project = project;
				pInfo.parent = this;
				pInfo.SetXml(childEl);
				items.Add(pInfo);
			}
		}

	}
}
