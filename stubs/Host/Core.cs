// Stand-in of the host IDE's ICSharpCode.Core API: only the members the add-in calls, plus the
// host's reading of an add-in manifest (AddInTree), which builds menus, toolbars and pads from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace ICSharpCode.Core
{
	public abstract class AbstractMenuCommand
	{
		bool isEnabled = true;
		
		public virtual bool IsEnabled {
			get { return isEnabled; }
			set { isEnabled = value; }
		}
		
		public abstract void Run();
	}
	
	/// <summary>
	/// Strings and images by name: the host's own, and those an add-in registers.
	/// </summary>
	public static class ResourceService
	{
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		static readonly Dictionary<string, Bitmap> bitmaps = new Dictionary<string, Bitmap>();
		
		static ResourceService()
		{
			strings["Global.OKButtonText"] = "OK";
			strings["Global.CancelButtonText"] = "Cancel";
			foreach (string name in new string[] { "Icons.16x16.Information", "Icons.16x16.Warning", "Icons.16x16.Error",
			         	"Icons.16x16.Options", "Icons.16x16.Question", "Icons.16x16.RunAllIcon", "Icons.16x16.UndoIcon",
			         	"Icons.16x16.RedoIcon", "ProjectBrowser.MissingProject", "ProjectBrowser.ProjectWarning",
			         	"C#.ProjectIcon", "VBNet.ProjectIcon" }) {
				bitmaps[name] = new Bitmap(16, 16); // blank placeholder
			}
		}
		
		public static void RegisterStrings(IResourceReader reader)
		{
			foreach (DictionaryEntry entry in reader) {
				strings[(string) entry.Key] = (string) entry.Value;
			}
		}
		
		public static void RegisterBitmap(string name, Bitmap bitmap)
		{
			bitmaps[name] = bitmap;
		}
		
		public static string GetString(string key)
		{
			string value;
			if (!strings.TryGetValue(key, out value)) {
				throw new KeyNotFoundException("String resource not found: " + key);
			}
			return value;
		}
		
		public static Bitmap GetBitmap(string name)
		{
			Bitmap value;
			if (!bitmaps.TryGetValue(name, out value)) {
				throw new KeyNotFoundException("Bitmap resource not found: " + name);
			}
			return value;
		}
	}
	
	public static class StringParser
	{
		public static string Parse(string text)
		{
			return Regex.Replace(text, @"\$\{res:([^}]+)\}", m => ResourceService.GetString(m.Groups[1].Value));
		}
	}
	
	public static class ToolbarService
	{
		public static ToolStrip CreateToolStrip(object owner, string path)
		{
			ToolStrip toolStrip = new ToolStrip();
			AddInTree.BuildItems(path, toolStrip.Items);
			UpdateToolbar(toolStrip);
			return toolStrip;
		}
		
		public static void UpdateToolbar(ToolStrip toolStrip)
		{
			foreach (ToolStripItem item in toolStrip.Items) {
				AbstractMenuCommand command = item.Tag as AbstractMenuCommand;
				if (command != null) {
					item.Enabled = command.IsEnabled;
				}
			}
		}
	}
	
	/// <summary>
	/// The host's reading of add-in manifests: the assemblies they import, the resources they
	/// register and the items they put under each path.
	/// </summary>
	public static class AddInTree
	{
		static readonly List<Assembly> assemblies = new List<Assembly>();
		static readonly Dictionary<string, List<XmlElement>> paths = new Dictionary<string, List<XmlElement>>();
		
		public static void Load(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			string directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
			foreach (XmlElement runtime in doc.DocumentElement.SelectNodes("Runtime")) {
				Assembly assembly = null;
				foreach (XmlElement element in runtime.ChildNodes) {
					switch (element.Name) {
						case "Import":
							assembly = Assembly.LoadFrom(Path.Combine(directory, element.GetAttribute("assembly")));
							assemblies.Add(assembly);
							break;
						case "StringResources":
							using (ResourceReader reader = new ResourceReader(assembly.GetManifestResourceStream(element.GetAttribute("resource")))) {
								ResourceService.RegisterStrings(reader);
							}
							break;
						case "BitmapResource":
							ResourceService.RegisterBitmap(element.GetAttribute("name"), new Bitmap(assembly.GetManifestResourceStream(element.GetAttribute("resource"))));
							break;
					}
				}
			}
			foreach (XmlElement path in doc.DocumentElement.SelectNodes("Path")) {
				List<XmlElement> items;
				if (!paths.TryGetValue(path.GetAttribute("name"), out items)) {
					paths[path.GetAttribute("name")] = items = new List<XmlElement>();
				}
				foreach (XmlNode node in path.ChildNodes) {
					if (node is XmlElement) {
						items.Add((XmlElement) node);
					}
				}
			}
		}
		
		public static IEnumerable<XmlElement> GetItems(string path)
		{
			List<XmlElement> items;
			return paths.TryGetValue(path, out items) ? items : new List<XmlElement>();
		}
		
		/// <summary>
		/// Creates an instance of a class of one of the imported assemblies by its full name.
		/// </summary>
		public static object CreateObject(string className)
		{
			foreach (Assembly assembly in assemblies) {
				Type type = assembly.GetType(className);
				if (type != null) {
					return Activator.CreateInstance(type, true);
				}
			}
			throw new TypeLoadException("Class not found in the add-in: " + className);
		}
		
		/// <summary>
		/// Adds a menu or toolbar item for each item under the path: a MenuItem of type Menu
		/// becomes a submenu of its own child items, any other item runs its command on a click.
		/// </summary>
		public static void BuildItems(string path, ToolStripItemCollection target)
		{
			foreach (XmlElement element in GetItems(path)) {
				BuildItem(element, target);
			}
		}
		
		static void BuildItem(XmlElement element, ToolStripItemCollection target)
		{
			ToolStripItem item;
			if (element.GetAttribute("type") == "Menu") {
				ToolStripMenuItem menu = new ToolStripMenuItem();
				foreach (XmlNode child in element.ChildNodes) {
					if (child is XmlElement) {
						BuildItem((XmlElement) child, menu.DropDownItems);
					}
				}
				item = menu;
			} else {
				AbstractMenuCommand command = (AbstractMenuCommand) CreateObject(element.GetAttribute("class"));
				item = element.Name == "ToolbarItem" ? (ToolStripItem) new ToolStripButton() : new ToolStripMenuItem();
				item.Tag = command;
				item.Click += delegate { command.Run(); };
			}
			item.Name = element.GetAttribute("id");
			if (element.HasAttribute("label")) {
				item.Text = StringParser.Parse(element.GetAttribute("label"));
			}
			if (element.HasAttribute("tooltip")) {
				item.ToolTipText = StringParser.Parse(element.GetAttribute("tooltip"));
			}
			if (element.HasAttribute("icon")) {
				item.Image = ResourceService.GetBitmap(element.GetAttribute("icon"));
			}
			target.Add(item);
		}
	}
}
