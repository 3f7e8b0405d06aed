/*
 * Fills MapData.Theme from MapData.xml, one ThemeVO per Theme element and one LevelVO per Level
 * inside it, then overwrites each level's status and star with values saved under
 * persistentDataPath. Saves are flat lists of Level elements matched by position, world by world,
 * so they fit only while MapData.xml keeps the same count and order of levels.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;

public class ParseXML 
{
	public static void loadXML() 
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(Application.dataPath, "MapData.xml"));
		
		// Cleared first, so loading again replaces the worlds instead of appending them.
		MapData.Theme.Clear();
		foreach(XmlElement nodeTheme in doc.DocumentElement.GetElementsByTagName("Theme")) 
		{
			ThemeVO theme = new ThemeVO();
			theme.name = nodeTheme.GetAttribute("name");
			theme.colum = int.Parse(nodeTheme.GetAttribute("colum"));
			theme.row = int.Parse(nodeTheme.GetAttribute("row"));
			
			foreach(XmlElement nodeLevel in nodeTheme.GetElementsByTagName("Level")) 
			{
				LevelVO level = new LevelVO();
				level.status = nodeLevel.GetAttribute("status");
				level.star = nodeLevel.GetAttribute("star");
				// Map cells are split on commas and whitespace, dropping empties: "3, 1\n0" gives
				// 3, 1, 0.
				level.arrayMap = nodeLevel.InnerText.Split(new char[] {',', ' ', '\t', '\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
				theme.level.Add(level);
			}
			MapData.Theme.Add(theme);
		}
		
		loadSaved("lock.xml", "status");
		loadSaved("star.xml", "star");
	}
	
	public static void saveXMLLock() 
	{
		save("lock.xml", "status");
	}
	
	public static void saveXMLStar() 
	{
		save("star.xml", "star");
	}
	
	// One <Level> a level, world by world, with the saved field of LevelVO
	static void save(string fileName, string field) 
	{
		XmlDocument doc = new XmlDocument();
		XmlElement root = doc.CreateElement("Save");
		doc.AppendChild(root);
		foreach(ThemeVO theme in MapData.Theme) 
		{
			foreach(LevelVO level in theme.level) 
			{
				XmlElement node = doc.CreateElement("Level");
				// The field is read by name through reflection and must be a string field of
				// LevelVO.
				node.SetAttribute(field, (string)typeof(LevelVO).GetField(field).GetValue(level));
				root.AppendChild(node);
			}
		}
		Directory.CreateDirectory(Application.persistentDataPath);
		doc.Save(Path.Combine(Application.persistentDataPath, fileName));
	}
	
	static void loadSaved(string fileName, string field) 
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		if(!File.Exists(path)) 
		{
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.Load(path);
		XmlNodeList nodes = doc.DocumentElement.GetElementsByTagName("Level");
		int i = 0;
		foreach(ThemeVO theme in MapData.Theme) 
		{
			foreach(LevelVO level in theme.level) 
			{
				// A shorter save leaves the remaining levels at their MapData.xml values; extra
				// entries are ignored.
				if(i < nodes.Count) 
				{
					typeof(LevelVO).GetField(field).SetValue(level, ((XmlElement)nodes[i++]).GetAttribute(field));
				}
			}
		}
	}
}
