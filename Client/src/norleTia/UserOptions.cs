/*
 * Holds per-user settings in one lazily created instance that loads them from an XML file under
 * Application.persistentDataPath on first access. The settings live in fields exposed through
 * properties, and SaveUserConfig writes them all back to the same file. Each setting is stored as
 * an element with id and value attributes under a root element. Step ids are saved as a
 * comma-separated list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Utility.Export;

namespace norleTia{
	public class UserOptions
	{
		static UserOptions s_instance = null;
		/// <summary>
		/// The first get creates the instance and loads the file, so later callers see the loaded
		/// values.
		/// </summary>
		public static UserOptions Singleton
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new UserOptions();
					s_instance.Init();
				}
				return s_instance;
			}
		}

		bool m_bHasSet = false;			// 是否设置过，不设置的话配置文件里没有相关信息
		/// <summary>
		/// True once the config file exists and was opened, even if it held no matching element.
		/// </summary>
		public bool HasSet
		{
			get {return m_bHasSet; }
		}

		string m_strUserId = null;
		public string UserId
		{
			get{ return m_strUserId; }
			set{ m_strUserId = value; }
		}

		bool m_bMuteSound = false;
		public bool MuteSound
		{
			get{return m_bMuteSound;}
			set{m_bMuteSound = value;}
		}

		int m_nPlayerId = 0;
		public int PlayerId
		{
			get{return m_nPlayerId;}
			set{m_nPlayerId = value;}
		}

		/// <summary>
		/// Defaults to when the instance was created and stays that way unless the file supplies
		/// firstlogintime.
		/// </summary>
		DateTime m_dateTimeFirstLogin = DateTime.Now;
		public DateTime FirstLoginTime
		{
			get{return m_dateTimeFirstLogin;}
			set{m_dateTimeFirstLogin = value;}
		}

		HashSet<int> m_hashSetStepId = new HashSet<int>();
		/// <summary>
		/// Returns the live set, so callers that add ids change what the next save writes.
		/// </summary>
		public HashSet<int> ReachedStepId
		{
			get {return m_hashSetStepId;}
		}



		private  Utility.Export.IXLog m_log = XLog.GetLog<UserOptions>();
		
		/// <summary>
		/// Load errors such as a bad number or date are logged and swallowed, so values read before
		/// the failure stay loaded and the rest keep their defaults.
		/// </summary>
		public void Init()
		{
			try
			{
				LoadUserConfig();
			}catch(Exception e)
			{
				m_log.Fatal(e.ToString());		// 初始化不成功就管不了，致命错误
			}
		}

		public void SaveUserConfig()
		{
			// Builds the same path that LoadUserConfig reads from.
			string fullName = string.Format("{0}/{1}", Application.persistentDataPath, UserConfigFile);
			
			// 创建目录
			string folder = Path.GetDirectoryName(fullName);
			// XmlDocument.Save does not create missing folders, so config/user is created first.
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			
			XmlDocument xmldoc = new XmlDocument();
			// 创建属性
			XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
			xmldoc.AppendChild(xmldecl);
			// 创建根元素
			XmlElement root = xmldoc.CreateElement("root");
			xmldoc.AppendChild(root);
			
			XmlElement userIdElement = xmldoc.CreateElement("element");
			userIdElement.SetAttribute ("id", "userid");
			userIdElement.SetAttribute ("value", m_strUserId);
			root.AppendChild (userIdElement);
			
			XmlElement muteSoundElement = xmldoc.CreateElement("element");
			muteSoundElement.SetAttribute ("id", "mutesound");
			// Written as 1 or 0, and loading treats any nonzero integer as muted.
			muteSoundElement.SetAttribute ("value", m_bMuteSound ? 1.ToString():0.ToString());
			root.AppendChild (muteSoundElement);

			XmlElement playerIdElement = xmldoc.CreateElement("element");
			playerIdElement.SetAttribute("id", "playerid");
			playerIdElement.SetAttribute("value", m_nPlayerId.ToString());
			root.AppendChild(playerIdElement);

			XmlElement firstLoginTimeElement = xmldoc.CreateElement("element");
			firstLoginTimeElement.SetAttribute("id", "firstlogintime");
			// Stored as local time to the second, so sub-second precision is lost when
			// DateTime.Parse reads it back.
			firstLoginTimeElement.SetAttribute("value", m_dateTimeFirstLogin.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
			root.AppendChild(firstLoginTimeElement);

			XmlElement stepIdsElement = xmldoc.CreateElement("element");
			stepIdsElement.SetAttribute("id", "stepids");
			// For the set {3, 7, 12} this builds "3,7,12", in set enumeration order; an empty set
			// gives an empty value.
			string content = string.Empty;
			foreach (var item in m_hashSetStepId)
			{
				if (string.IsNullOrEmpty(content))
				{
					content += item.ToString();
				}else{
					content = string.Format("{0},{1}", content, item.ToString());
				}
			}
			stepIdsElement.SetAttribute("value", content);
			root.AppendChild(stepIdsElement);

			xmldoc.Save(fullName);
		}

		const string UserConfigFile = "config/user/useroptionscfg.xml";

		void LoadUserConfig()
		{
			string fullName = string.Format("{0}/{1}", Application.persistentDataPath, UserConfigFile);
			
			// A missing file leaves every default in place and HasSet false.
			if(!File.Exists(fullName))
				return;
			
			using(XmlReader reader = XmlReader.Create(fullName)){
				if(reader == null)
				{
					return;
				}

				m_bHasSet = true;
				while( reader.Read() )
				{
					if( reader.Name == "element" && reader.NodeType == XmlNodeType.Element )
					{
						// Ids are compared in lower case, so "UserId" also matches.
						string strId = reader.GetAttribute("id").ToLower();
						string strValue = reader.GetAttribute("value");

						switch (strId)
						{
						case "userid":
						{
							m_strUserId = strValue;	
						}break;
						case "mutesound":
						{
							// Non-numeric text throws here, and Init catches it.
							m_bMuteSound = Convert.ToInt32(strValue) != 0 ? true: false;
						}break;
						case "playerid":
						 {
							m_nPlayerId = Convert.ToInt32(strValue);
						 }break;
						case "firstlogintime":
						 {
							m_dateTimeFirstLogin = DateTime.Parse(strValue);
						 } break;
						case "stepids":
						 {
							if (!string.IsNullOrEmpty(strValue))
							{
								// Each part is parsed on its own and bad parts are skipped:
								// "3,x,7" adds 3 and 7, and duplicates collapse in the set.
								foreach (string part in strValue.Split(','))
								{
									int stepId;
									if (int.TryParse(part, out stepId))
									{
										m_hashSetStepId.Add(stepId);
									}
								}
							}
						 } break;

						// Unknown ids are ignored.
						default:
							break;
						}
					}
				}
			}
		}
	}
}
