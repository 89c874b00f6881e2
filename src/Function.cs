/*
 * Static helpers that clear, copy and rename folders, strip .svn folders, read and append text
 * files, and rewrite Android manifest XML in place. Each manifest helper loads the file only when
 * it exists, changes matching attributes on matching elements, and saves the file back whether or
 * not anything changed. The identifier updaters share one shape. They find the activities under
 * manifest/application whose android:name contains a given class name. Then, in each one's first
 * intent-filter, they rewrite the scheme of the children whose scheme contains a given marker;
 * UpdateQihooAppKey rewrites the host instead.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;


public class Function
{
	/// <summary>
	/// Deletes the contents of dir but not dir itself. Any entry whose path contains "svn" is
	/// skipped and left in place; the walk goes on with the next entry.
	/// </summary>
	public static void DeleteFolder(string dir)
	{
		foreach (string folder in System.IO.Directory.GetFileSystemEntries(dir)) 
		{
			if (System.IO.File.Exists(folder)) 
			{
				// The match is a substring test on the full path, so any file under a parent
				// folder whose name contains "svn" is also skipped.
				if(folder.Contains("svn"))
				{
					continue;
				}
				FileInfo fileInfo = new FileInfo(folder);
				// Attributes.ToString lists combined flags, e.g. "ReadOnly, Archive", so the text
				// search finds ReadOnly among the others. Setting Normal clears every flag,
				// because File.Delete refuses a read-only file.
				if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
				{
					fileInfo.Attributes = FileAttributes.Normal;
				}
				System.IO.File.Delete(folder);
			}
			else 
			{
				// A folder whose path contains svn is skipped together with everything in it.
				if(folder.Contains("svn"))
				{
					continue;
				}
				DirectoryInfo Dir = new DirectoryInfo(folder);
				// The subfolder is emptied first, so Directory.Delete finds it empty.
				DeleteFolder(Dir.FullName); 
				// If the recursive call left an svn entry behind, the folder is not empty and
				// Directory.Delete throws IOException, which ends the whole walk.
				System.IO.Directory.Delete(folder);
			} 
		} 
	}
	public static void DeleteFile(string fileNameDir)
	{
		Debug.Log (fileNameDir);
		// A missing file is not an error; the method then only logs the path.
		if(System.IO.File.Exists(fileNameDir))
		{
			Debug.Log("DeleteFile");
			FileInfo fileInfo = new FileInfo(fileNameDir);
			if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
			{
				fileInfo.Attributes = FileAttributes.Normal;
			}
			System.IO.File.Delete(fileNameDir);
		}
	}
	public static void FindAllSVNFolder(string path)
	{
		string[] allpath= System.IO.Directory.GetDirectories(path);
		
		foreach (string subPath in allpath) 
		{
			// Recursion comes first, so deeper folders are handled before their parent is tested.
			// The starting path itself is never tested, only the folders below it.
			FindAllSVNFolder(subPath);
			// The test is on the end of the whole path, so a folder named like "x.svn" is deleted
			// as well.
			if(subPath.EndsWith(".svn"))
			{
				DirectoryInfo subDir = new DirectoryInfo(subPath);
				// The attributes of the folder and of all it holds are cleared before the recursive
				// delete, since a working copy keeps its files read-only.
				foreach (FileSystemInfo fsi in subDir.GetFileSystemInfos("*", SearchOption.AllDirectories))
				{
					fsi.Attributes = FileAttributes.Normal;
				}
				subDir.Attributes = FileAttributes.Normal;
				System.IO.Directory.Delete(subPath, true);
				Debug.Log(subPath);
			}

		}
	}
	public static void CopyDirectory(string sourcePath, string destinationPath) 
	{    
		DirectoryInfo info = new DirectoryInfo(sourcePath);
		// CreateDirectory does nothing when the folder already exists, so copying into an existing
		// tree works for folders. File.Copy without overwrite throws IOException on any file that
		// is already there.
		Directory.CreateDirectory(destinationPath);   
		foreach (FileSystemInfo fsi in info.GetFileSystemInfos())    
		{        
			string destName = Path.Combine(destinationPath, fsi.Name);        
			if (fsi is System.IO.FileInfo)        
			{           
				File.Copy(fsi.FullName, destName);       
			}       
			else       
			{          
				Directory.CreateDirectory(destName);         
				CopyDirectory(fsi.FullName, destName);       
			}  
		}
	}
	public static void RenameDirectory(string sourcePath, string newPath) 
	{
		
		// A failed move is logged and swallowed, so the caller gets no signal and the source may
		// still exist afterwards.
		try
		{
			System.IO.Directory.Move(sourcePath, newPath);
		}
		catch ( System.Exception e )
		{
			Debug.Log( e.Message );
		}
	}
	public static void CopyFile(string sourcePath, string destinationPath) 
	{
		// A missing source is skipped silently; an existing destination makes File.Copy throw.
		if (System.IO.File.Exists (sourcePath))
		{
			System.IO.File.Copy(sourcePath,destinationPath);
		}

	}
	public static void UpdateXMLMetaData(string xmlPath, string searchName, string changeValue)
	{
		if(System.IO.File.Exists(xmlPath))
		{
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, loading fetches no external DTD or entity.
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(xmlPath);
			XmlNodeList elements = xmlDocument.GetElementsByTagName("meta-data");
			foreach (XmlElement el in elements)
			{
				// Exact, case-sensitive match on the qualified attribute name, and every matching
				// meta-data element is updated: searchName "KEY" with changeValue "abc" sets
				// android:value of each such entry to "abc".
				if(el.GetAttribute("android:name") == searchName)
				{
					el.SetAttribute("android:value", changeValue);
				}
				
			}
			xmlDocument.Save(xmlPath);
		}
	}
	public static void UpdateXMLPackageName(string xmlPath, string packageName)
	{
		// The placeholder is replaced in the scheme and host of data elements, the authorities and
		// process of providers, the process of services, and the taskAffinity and name of
		// activities. For example, authorities "${PACKAGE_NAME}.fileprovider" with packageName
		// "com.a.b" becomes "com.a.b.fileprovider".
		string fixPackageString = "${PACKAGE_NAME}";
		if(System.IO.File.Exists(xmlPath))
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(xmlPath);
			XmlNodeList elements1 = xmlDocument.GetElementsByTagName("data"); 
			foreach (XmlElement el in elements1)
			{
				string scheme = el.GetAttribute("android:scheme");
				// GetAttribute returns an empty string for a missing attribute, so elements
				// without it are left alone.
				if(scheme.Contains(fixPackageString))
				{              
					el.SetAttribute("android:scheme", scheme.Replace(fixPackageString, packageName));
				}
			}
			
			XmlNodeList elements2 = xmlDocument.GetElementsByTagName("data"); 
			foreach (XmlElement el in elements2)
			{
				string host = el.GetAttribute("android:host");
				if(host.Contains(fixPackageString))
				{              
					el.SetAttribute("android:host", host.Replace(fixPackageString, packageName));
				}
			}
			XmlNodeList elements3 = xmlDocument.GetElementsByTagName("provider"); 
			foreach (XmlElement el in elements3)
			{
				string authorities = el.GetAttribute("android:authorities");
				if(authorities.Contains(fixPackageString))
				{              
					el.SetAttribute("android:authorities", authorities.Replace(fixPackageString, packageName));
				}
			}
			XmlNodeList elements4 = xmlDocument.GetElementsByTagName("provider"); 
			foreach (XmlElement el in elements4)
			{
				string process = el.GetAttribute("android:process");
				if(process.Contains(fixPackageString))
				{              
					el.SetAttribute("android:process", process.Replace(fixPackageString, packageName));
				}
			}
			XmlNodeList elements5 = xmlDocument.GetElementsByTagName("service"); 
			foreach (XmlElement el in elements5)
			{
				string process = el.GetAttribute("android:process");
				if(process.Contains(fixPackageString))
				{              
					el.SetAttribute("android:process", process.Replace(fixPackageString, packageName));
				}
			}
			XmlNodeList elements6 = xmlDocument.GetElementsByTagName("activity"); 
			foreach (XmlElement el in elements6)
			{
				string taskAffinity = el.GetAttribute("android:taskAffinity");
				if(taskAffinity.Contains(fixPackageString))
				{              
					el.SetAttribute("android:taskAffinity", taskAffinity.Replace(fixPackageString, packageName));
				}
				string nameString = el.GetAttribute("android:name");
				if(nameString.Contains(fixPackageString))
				{              
					el.SetAttribute("android:name", nameString.Replace(fixPackageString, packageName));
				}
			}
			xmlDocument.Save(xmlPath);
		}
	}
	public static void UpdateUmengShareQQKey(string xmlPath, string qqKey)
	{
		string activityName = "com.umeng.qq.tencent.AuthActivity";
		if(System.IO.File.Exists(xmlPath))
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(xmlPath);
			// Only activities that are direct children of application under the root manifest
			// element are searched.
			XmlNodeList activities = xmlDocument.SelectNodes("manifest/application/activity");
			foreach (XmlElement el in activities)
			{
				string nameString = el.GetAttribute("android:name");
				// Contains rather than equality, so any name that includes activityName also
				// matches.
				if(nameString.Contains(activityName))
				{ 
					// The element children of the first intent-filter: none when it is missing, and
					// a comment is not one of them.
					XmlNodeList filterChildren = el.SelectNodes("intent-filter[1]/*");
					foreach (XmlElement iel in filterChildren)
					{
						string scheme = iel.GetAttribute("android:scheme");
						// Any scheme containing tencent matches, including one already set, so
						// running again with a new key replaces the old value: with qqKey "222",
						// "tencent111" becomes "tencent222".
						if(scheme.Contains("tencent"))
						{  
							iel.SetAttribute("android:scheme", "tencent"+qqKey);
						}
					}
				}
			}
			xmlDocument.Save(xmlPath);
		}
	}
	public static void UpdateCcpayGameId(string xmlPath, string gameId)
	{
		string activityName = "com.lion.ccpay.app.user.QQPayActivity";
		if(System.IO.File.Exists(xmlPath))
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(xmlPath);
			XmlNodeList activities = xmlDocument.SelectNodes("manifest/application/activity");
			foreach (XmlElement el in activities)
			{
				string nameString = el.GetAttribute("android:name");
				if(nameString.Contains(activityName))
				{ 
					XmlNodeList filterChildren = el.SelectNodes("intent-filter[1]/*");
					foreach (XmlElement iel in filterChildren)
					{
						string scheme = iel.GetAttribute("android:scheme");
						if(scheme.Contains("qqPay"))
						{  
							iel.SetAttribute("android:scheme", "qqPay"+gameId);
						}
					}
				}
			}
			xmlDocument.Save(xmlPath);
		}
	}
	public static void UpdateYYBQQPayId(string xmlPath, string qqId)
	{
		string activityName = "com.tencent.tauth.AuthActivity";
		if(System.IO.File.Exists(xmlPath))
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(xmlPath);
			XmlNodeList activities = xmlDocument.SelectNodes("manifest/application/activity");
			foreach (XmlElement el in activities)
			{
				string nameString = el.GetAttribute("android:name");
				if(nameString.Contains(activityName))
				{ 
					XmlNodeList filterChildren = el.SelectNodes("intent-filter[1]/*");
					foreach (XmlElement iel in filterChildren)
					{
						string scheme = iel.GetAttribute("android:scheme");
						if(scheme.Contains("tencent"))
						{  
							iel.SetAttribute("android:scheme", "tencent"+qqId);
						}
					}
				}
			}
			xmlDocument.Save(xmlPath);
		}
	}
	public static void UpdateYYBWeixinPayId(string xmlPath, string weixinId)
	{
		// The leading dot lets Contains match both the relative form and a full name that ends in
		// it.
		string activityName = ".wxapi.YYBWXEntryActivity";
		if(System.IO.File.Exists(xmlPath))
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(xmlPath);
			XmlNodeList activities = xmlDocument.SelectNodes("manifest/application/activity");
			foreach (XmlElement el in activities)
			{
				string nameString = el.GetAttribute("android:name");
				if(nameString.Contains(activityName))
				{ 
					XmlNodeList filterChildren = el.SelectNodes("intent-filter[1]/*");
					foreach (XmlElement iel in filterChildren)
					{
						string scheme = iel.GetAttribute("android:scheme");
						// Any scheme containing wx is replaced whole: with weixinId "123" it
						// becomes "wx123".
						if(scheme.Contains("wx"))
						{  
							iel.SetAttribute("android:scheme", "wx"+weixinId);
						}
					}
				}
			}
			xmlDocument.Save(xmlPath);
		}
	}
	public static void UpdateQihooAppKey(string xmlPath, string appKey)
	{
		string activityName = "com.qihoo.gamecenter.sdk.activity.QhDeepLinkActivity";
		if(System.IO.File.Exists(xmlPath))
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(xmlPath);
			XmlNodeList activities = xmlDocument.SelectNodes("manifest/application/activity");
			foreach (XmlElement el in activities)
			{
				string nameString = el.GetAttribute("android:name");
				if(nameString.Contains(activityName))
				{ 
					XmlNodeList filterChildren = el.SelectNodes("intent-filter[1]/*");
					foreach (XmlElement iel in filterChildren)
					{
						string scheme = iel.GetAttribute("android:scheme");
						// Here the scheme only selects the element; appKey replaces its
						// android:host and the scheme stays unchanged.
						if(scheme.Contains("qihoosdkgame"))
						{  
							iel.SetAttribute("android:host", appKey);
						}
					}
				}
			}
			xmlDocument.Save(xmlPath);
		}
	}
	
	public static void UpdateDownjoyAppId(string xmlPath, string appId)
	{
		string activityName = "com.downjoy.activity.SdkActivity";
		if(System.IO.File.Exists(xmlPath))
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(xmlPath);
			XmlNodeList activities = xmlDocument.SelectNodes("manifest/application/activity");
			foreach (XmlElement el in activities)
			{
				string nameString = el.GetAttribute("android:name");
				if(nameString.Contains(activityName))
				{ 
					XmlNodeList filterChildren = el.SelectNodes("intent-filter[1]/*");
					foreach (XmlElement iel in filterChildren)
					{
						string scheme = iel.GetAttribute("android:scheme");
						if(scheme.Contains("dcnspsdk"))
						{  
							iel.SetAttribute("android:scheme", "dcnspsdk"+appId);
						}
					}
				}
			}
			xmlDocument.Save(xmlPath);
		}
	}
	
	public static ArrayList LoadFile(string path, string name)
	{
		StreamReader sr = null;
		try
		{
			// The two parts are joined with "//" between them, so path "Data" and name "a.txt"
			// open "Data//a.txt".
			sr = File.OpenText(path + "//" + name);
		}
		catch (System.Exception e)
		{
			Debug.LogError(e.Message);
			// null means the file could not be opened; an empty file gives an empty list instead.
			return null;
		}
		
		ArrayList arrayList = new ArrayList();
		string line;
		// ReadLine drops line terminators, so each entry is one line's text, matching what
		// CreateFile writes.
		while ((line = sr.ReadLine()) != null)
		{
			arrayList.Add(line);
		}
		sr.Close();
		sr.Dispose();
		return arrayList;
	}
	
	//写入文件
	public static void CreateFile(string path, string name, string info)
	{
		StreamWriter sw;
		FileInfo t = new FileInfo(path + "//" + name);
		// A missing file is created and an existing one is appended to. Successive calls therefore
		// build a file with one info per line, unless info itself holds line breaks, and LoadFile
		// reads those lines back in order.
		if (!t.Exists)
		{
			sw = t.CreateText();
		}
		else
		{
			sw = t.AppendText();
		}
		sw.WriteLine(info);
		sw.Close();
		sw.Dispose();
	}
	
}
