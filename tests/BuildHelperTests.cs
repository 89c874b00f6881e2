/*
 * Tests check file helpers, Android manifest editors and an insertion-ordered dictionary. Each
 * test builds its own fixtures inside a throwaway temporary folder. xUnit makes a new instance for
 * each test, so every test gets a fresh root folder when the instance is built. Dispose deletes
 * that folder recursively, so fixtures never leak between tests. The Made helper writes fixture
 * files under the root, and the tests then drive the helpers and read the results back from disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

public class BuildHelperTests : IDisposable
{
    /// <summary>
    /// The folder is created at construction under the system temp folder with a random suffix, and
    /// every path in these tests is combined onto it.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("build-helper").FullName;

    public void Dispose()
    {
        // The recursive delete also removes what the helpers leave behind, such as the .svn entry
        // kept by the DeleteFolder test.
        Directory.Delete(root, true);
    }

    /// <summary>
    /// Returns the full path of the written file; the default text matters only where a test just
    /// needs the file to exist.
    /// </summary>
    private string Made(string path, string text = "x")
    {
        var full = Path.Combine(root, path);
        // Parent folders must exist first, or WriteAllText throws for nested paths such as
        // Plugins/Android/libs.
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        File.WriteAllText(full, text);
        return full;
    }

    [Fact]
    public void FoldersAndFilesAreCopiedRenamedReadAndDeleted()
    {
        Made("Plugins/Android/libs/a.jar", "jar");
        // The copy takes the folder's contents, not the folder itself: the jar lands at
        // Copy/Android/libs, not Copy/Plugins/Android/libs.
        Function.CopyDirectory(Path.Combine(root, "Plugins"), Path.Combine(root, "Copy"));
        Assert.Equal("jar", File.ReadAllText(Path.Combine(root, "Copy/Android/libs/a.jar")));
        // Each later step works on the previous step's output, so a rename that did not move the
        // tree surfaces as a missing source for CopyFile.
        Function.RenameDirectory(Path.Combine(root, "Copy"), Path.Combine(root, "Renamed"));
        Function.CopyFile(Path.Combine(root, "Renamed/Android/libs/a.jar"), Path.Combine(root, "b.jar"));
        Function.DeleteFile(Path.Combine(root, "Renamed/Android/libs/a.jar"));
        Assert.True(File.Exists(Path.Combine(root, "b.jar")));
        Assert.False(File.Exists(Path.Combine(root, "Renamed/Android/libs/a.jar")));
        // Two writes to the same name are expected to append rather than overwrite; LoadFile hands
        // them back in write order, cast to strings for comparison.
        Function.CreateFile(root, "log.txt", "one");
        Function.CreateFile(root, "log.txt", "two");
        Assert.Equal(new[] { "one", "two" }, Function.LoadFile(root, "log.txt").Cast<string>());
        // A file that does not exist yields null, not an empty collection or an exception.
        Assert.Null(Function.LoadFile(root, "missing.txt"));
    }

    [Fact]
    public void DeleteFolderEmptiesFoldersThatHoldOnlyFolders()
    {
        Made("dir/a/b/c.txt");
        Made("dir/d.txt");
        // The dir folder itself survives, but the nested a/b folders and both files are gone.
        Function.DeleteFolder(Path.Combine(root, "dir"));
        Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(root, "dir")));
        // An svn entry is skipped, and the walk goes on past it.
        Made("dir/.svn/entries");
        // With eight files beside .svn, the final check shows every file removed and only .svn
        // kept.
        foreach (var name in "efghijkl")
            Made("dir/" + name + ".txt");
        Function.DeleteFolder(Path.Combine(root, "dir"));
        Assert.Equal(new[] { ".svn" }, Directory.GetFileSystemEntries(Path.Combine(root, "dir")).Select(Path.GetFileName));
    }

    [Fact]
    public void ManifestEditsSetValuesPackageNameAndSchemes()
    {
        // Declaring the android prefix lets the fixture parse and lets android:... attributes
        // resolve to this namespace.
        const string android = "xmlns:android=\"http://schemas.android.com/apk/res/android\"";
        // Each filter starts with a comment, and each activity comes again without a filter.
        string Activity(string name, string scheme) =>
            $"<activity android:name=\"{name}\"><intent-filter><!-- link --><data android:scheme=\"{scheme}\" android:host=\"h\" /></intent-filter></activity><activity android:name=\"{name}\" />";
        // One manifest feeds every editor: placeholders in several attribute kinds, one meta-data
        // entry, and one activity pair per scheme editor.
        var manifest = Made("AndroidManifest.xml", $"<manifest {android}><application>" +
            "<meta-data android:name=\"CHANNEL\" android:value=\"old\" />" +
            "<provider android:authorities=\"${PACKAGE_NAME}.files\" android:process=\":${PACKAGE_NAME}\" />" +
            "<service android:process=\"${PACKAGE_NAME}.push\" />" +
            "<activity android:name=\"${PACKAGE_NAME}.Main\" android:taskAffinity=\"${PACKAGE_NAME}\"><intent-filter><data android:scheme=\"s${PACKAGE_NAME}\" android:host=\"${PACKAGE_NAME}.host\" /></intent-filter></activity>" +
            Activity("com.umeng.qq.tencent.AuthActivity", "tencent0") + Activity("com.lion.ccpay.app.user.QQPayActivity", "qqPay0") +
            Activity("com.tencent.tauth.AuthActivity", "tencent0") + Activity("com.game.wxapi.YYBWXEntryActivity", "wx0") +
            Activity("com.qihoo.gamecenter.sdk.activity.QhDeepLinkActivity", "qihoosdkgame") + Activity("com.downjoy.activity.SdkActivity", "dcnspsdk0") +
            "</application></manifest>");
        // All editors work on the same file in turn, so each must leave it loadable for the next
        // and for the XmlDocument load below.
        Function.UpdateXMLMetaData(manifest, "CHANNEL", "xiaomi");
        Function.UpdateXMLPackageName(manifest, "com.game");
        Function.UpdateUmengShareQQKey(manifest, "111");
        Function.UpdateCcpayGameId(manifest, "222");
        Function.UpdateYYBQQPayId(manifest, "333");
        Function.UpdateYYBWeixinPayId(manifest, "444");
        Function.UpdateQihooAppKey(manifest, "555");
        Function.UpdateDownjoyAppId(manifest, "666");

        var xml = new XmlDocument();
        xml.Load(manifest);
        // Returns the index-th element with that tag in document order across the whole file;
        // GetAttribute returns an empty string when the attribute is absent.
        string Attribute(string element, int index, string name) =>
            ((XmlElement)xml.GetElementsByTagName(element)[index]).GetAttribute("android:" + name);
        Assert.Equal("xiaomi", Attribute("meta-data", 0, "value"));
        Assert.Equal("com.game.files", Attribute("provider", 0, "authorities"));
        Assert.Equal(":com.game", Attribute("provider", 0, "process"));
        Assert.Equal("com.game.push", Attribute("service", 0, "process"));
        Assert.Equal("com.game.Main", Attribute("activity", 0, "name"));
        Assert.Equal("com.game", Attribute("activity", 0, "taskAffinity"));
        // The placeholder is replaced in place and the surrounding text is kept: s${PACKAGE_NAME}
        // becomes scom.game.
        Assert.Equal("scom.game", Attribute("data", 0, "scheme"));
        Assert.Equal("com.game.host", Attribute("data", 0, "host"));
        // Data elements 1 to 6 belong to the six helper activities in fixture order. Two
        // activities share tencent0, yet one ends as tencent111 and the other as tencent333, so
        // the editors must pick the filter by activity name rather than by scheme.
        Assert.Equal(new[] { "tencent111", "qqPay222", "tencent333", "wx444", "qihoosdkgame", "dcnspsdk666" },
            Enumerable.Range(1, 6).Select(i => Attribute("data", i, "scheme")));
        // Index 5 is the fifth helper activity: its scheme stays qihoosdkgame while the key
        // replaces its host, h.
        Assert.Equal("555", Attribute("data", 5, "host"));
    }
}

/// <summary>
/// The tests read the public mList to check that key order is tracked alongside lookups.
/// </summary>
public class DictionaryExTests
{
    [Fact]
    public void KeysKeepTheOrderTheyWereAddedIn()
    {
        var dictionary = new DictionaryEx<string, int>();
        dictionary.Add("c", 1);
        dictionary["a"] = 2;
        dictionary.Add("b", 3);
        // Removal drops c from the order as well, so setting it again through the indexer appends
        // it at the end: a, b, c.
        Assert.True(dictionary.Remove("c"));
        dictionary["c"] = 4;
        // Overwriting an existing key changes only its value; its position stays and no duplicate
        // is added.
        dictionary["a"] = 5;
        Assert.Equal(new[] { "a", "b", "c" }, dictionary.mList);
        Assert.Equal(5, dictionary["a"]);
        Assert.True(dictionary.ContainsKey("c"));
        // Clear must empty both the key list and the lookup.
        dictionary.Clear();
        Assert.Empty(dictionary.mList);
        Assert.False(dictionary.ContainsKey("a"));
    }
}
